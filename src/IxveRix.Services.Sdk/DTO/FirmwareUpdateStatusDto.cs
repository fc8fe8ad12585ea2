/*
 * Holds one firmware update status: its Guid, the update id, string identifiers of device, user
 * and equipment, and status text.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class FirmwareUpdateStatusDto
    {
        public Guid FirmwareUpdateStatusGuid { get; set; }

        public int FirmwareUpdateId { get; set; }

        public string DeviceUuid { get; set; }

        public string UserGuid { get; set; }

        public string EquipmentUuid { get; set; }

        public string Status { get; set; }
    }
}
