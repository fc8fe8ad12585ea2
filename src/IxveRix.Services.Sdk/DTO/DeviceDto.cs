/*
 * Holds a device serial string, a company id and an integer product id.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DeviceDto
    {
        public string DeviceSerial { get; set; }

        public Guid CompanyGuid { get; set; }

        public int ProductId { get; set; }
    }
}
