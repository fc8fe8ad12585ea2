/*
 * Pairs an equipment id with a status code string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EquipmentStatusUpdateDto
    {
        public Guid EquipmentGuid { get; set; }

        public string EquipmentStatusCode { get; set; }
    }
}
