/*
 * Pairs an org unit id with a status code string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class OrgUnitStatusUpdateDto
    {
        public Guid OrgUnitGuid { get; set; }

        public string HierarchyElementStatusCode { get; set; }
    }
}
