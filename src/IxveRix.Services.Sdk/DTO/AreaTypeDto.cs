/*
 * Holds an area type id, a company id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AreaTypeDto
    {
        public Guid AreaTypeGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
