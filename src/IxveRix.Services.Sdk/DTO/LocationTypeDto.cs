/*
 * Holds a location type id, a company id and a name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class LocationTypeDto
    {
        public Guid LocationTypeGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
