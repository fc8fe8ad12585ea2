/*
 * Carries an incidence report: device and software identifiers, exception and stack-trace text
 * with an inner level, a license key, an IncidenceType, the reporting operator's details and
 * attachments. Attachments is a list that stays null unless set.
 */
using IxveRix.Services.Sdk.DTO.EARfit.Enum;
using System.Collections.Generic;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class IncidenceModelDto
    {
        public string SerialNumber { get; set; }

        public string ProductVersion { get; set; }

        public string Source { get; set; }

        public string OSVersion { get; set; }

        public string Exception { get; set; }

        public string StackTrace { get; set; }

        public string InnerException { get; set; }

        public string InnerStackTrace { get; set; }

        public string LicenseKey { get; set; }

        public IncidenceType Type { get; set; }

        public IncidenceOperatorInfoDto OperatorInfo { get; set; }

        public List<AttachmentStorageDto> Attachments { get; set; }
    }
}
