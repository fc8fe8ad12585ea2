/*
 * Pairs an area id with a status code string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AreaStatusUpdateDto
    {
        public Guid AreaGuid { get; set; }

        public string HierarchyElementStatusCode { get; set; }
    }
}
