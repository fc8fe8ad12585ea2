/*
 * Holds an equipment id, a company id, an Rfid string and a double Usage value.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ConnectedFilterDto
    {
        public Guid EquipmentGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Rfid { get; set; }

        public double Usage { get; set; }
    }
}
