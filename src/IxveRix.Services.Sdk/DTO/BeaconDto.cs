/*
 * Holds a beacon id, an area id and a Namespace string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class BeaconDto
    {
        public Guid BeaconGuid { get; set; }

        public Guid AreaGuid { get; set; }

        public string Namespace { get; set; }
    }
}
