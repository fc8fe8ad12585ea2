/*
 * Holds an area id, its company and org unit ids, and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AreaDto
    {
        public Guid AreaGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public Guid OrgUnitGuid { get; set; }

        public string Name { get; set; }
    }
}
