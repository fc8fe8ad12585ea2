/*
 * Holds a ProductTagGuid, an equipment id and a TagId string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EquipmentTagDto
    {
        public Guid ProductTagGuid { get; set; }

        public Guid EquipmentGuid { get; set; }

        public string TagId { get; set; }
    }
}
