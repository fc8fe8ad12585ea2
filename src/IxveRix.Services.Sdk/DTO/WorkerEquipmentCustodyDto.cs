/*
 * Has the same two ids as EquipmentCustodyDto, with the worker first and then the equipment.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerEquipmentCustodyDto
    {
        public Guid WorkerGuid { get; set; }

        public Guid EquipmentGuid { get; set; }
    }
}
