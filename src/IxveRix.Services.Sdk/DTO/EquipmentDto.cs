/*
 * Holds an equipment id, a company id, a product model id and a name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EquipmentDto
    {
        public Guid EquipmentGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public Guid ProductModelGuid { get; set; }

        public string Name { get; set; }
    }
}
