/*
 * Records three firmware version strings, for DSP, SSL and USB, together with one inspection date.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class SpeakerHistoryDto
    {
        public string DspFirmwareVersion { get; set; }

        public string SslFirmwareVersion { get; set; }

        public string UsbFirmwareVersion { get; set; }

        public DateTime InspectionDate { get; set; }
    }
}
