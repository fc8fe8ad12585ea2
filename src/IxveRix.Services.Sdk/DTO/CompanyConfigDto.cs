/*
 * Holds a company id and its Configuration as one string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CompanyConfigDto
    {
        public Guid CompanyGuid { get; set; }

        public string Configuration { get; set; }
    }
}
