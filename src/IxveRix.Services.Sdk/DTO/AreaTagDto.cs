/*
 * Holds an area tag id, an area id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AreaTagDto
    {
        public Guid AreaTagGuid { get; set; }

        public Guid AreaGuid { get; set; }

        public string Name { get; set; }
    }
}
