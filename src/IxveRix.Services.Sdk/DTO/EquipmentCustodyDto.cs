/*
 * Pairs an equipment id with a worker id; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EquipmentCustodyDto
    {
        public Guid EquipmentGuid { get; set; }

        public Guid WorkerGuid { get; set; }
    }
}
