/*
 * Holds an org unit id, a company id and a name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class OrgUnitDto
    {
        public Guid OrgUnitGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
