/*
 * Pairs a location id with a status code string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class LocationStatusUpdateDto
    {
        public Guid LocationGuid { get; set; }

        public string HierarchyElementStatusCode { get; set; }
    }
}
