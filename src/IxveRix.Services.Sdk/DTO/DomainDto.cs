/*
 * Holds a company id and a Domain string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DomainDto
    {
        public Guid CompanyGuid { get; set; }

        public string Domain { get; set; }
    }
}
