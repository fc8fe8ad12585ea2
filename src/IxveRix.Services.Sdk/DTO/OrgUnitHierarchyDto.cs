/*
 * Holds an org unit id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class OrgUnitHierarchyDto
    {
        public Guid OrgUnitGuid { get; set; }

        public string Name { get; set; }
    }
}
