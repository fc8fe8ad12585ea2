/*
 * Holds a location id, a company id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class LocationDto
    {
        public Guid LocationGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
