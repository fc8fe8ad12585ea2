/*
 * Holds a Uuid string, a company id and a module code.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DeviceRecordViewDto
    {
        public string Uuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string ModuleCode { get; set; }
    }
}
