/*
 * Holds device serial and Uuid strings, a company id, an integer product id and a module code.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DeviceInputDto
    {
        public string DeviceSerial { get; set; }

        public string Uuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public int ProductId { get; set; }

        public string ModuleCode { get; set; }
    }
}
