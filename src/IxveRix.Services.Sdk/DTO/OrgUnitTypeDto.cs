/*
 * Holds an org unit type id, a company id and a name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class OrgUnitTypeDto
    {
        public Guid OrgUnitTypeGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
