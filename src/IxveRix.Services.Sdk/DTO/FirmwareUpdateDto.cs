/*
 * Holds an integer firmware update id, a product model id and a version string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class FirmwareUpdateDto
    {
        public int FirmwareUpdateId { get; set; }

        public Guid ProductModelGuid { get; set; }

        public string Version { get; set; }
    }
}
