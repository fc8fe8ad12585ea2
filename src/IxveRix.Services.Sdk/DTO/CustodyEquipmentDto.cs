/*
 * Holds one equipment id and nothing else; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CustodyEquipmentDto
    {
        public Guid EquipmentGuid { get; set; }
    }
}
