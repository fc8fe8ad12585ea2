/*
 * Holds a company id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ChildCompanyDto
    {
        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
