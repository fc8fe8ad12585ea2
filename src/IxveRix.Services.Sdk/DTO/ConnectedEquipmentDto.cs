/*
 * Carries an equipment Guid with its company, optional custody worker, Rfid string and a hub flag.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ConnectedEquipmentDto
    {
        public Guid EquipmentGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public Guid? CustodyWorkerGuid { get; set; }

        public string Rfid { get; set; }

        public bool IsHub { get; set; }
    }
}
