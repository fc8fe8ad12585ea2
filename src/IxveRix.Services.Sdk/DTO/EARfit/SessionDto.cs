/*
 * Auditable session record keyed by a Guid. It links a company, an employee, an operator and a
 * speaker for one visit, with a PCB serial number and inspection date and a Duration.
 */
using System;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class SessionDto : AuditableDto<Guid>
    {
        public Guid CompanyGuid { get; set; }

        public DateTime VisitDate { get; set; }

        public Guid EmployeeId { get; set; }

        public Guid OperatorId { get; set; }

        public Guid SpeakerId { get; set; }

        public string PcbSerialNumber { get; set; }

        public DateTime PcbInspectionDate { get; set; }

        /// <summary>
        /// Each side stores its microphone's serial number, two sensitivities and calibration date
        /// next to the microphone id, so the session holds these values itself instead of only
        /// referring to a MicrophoneDto.
        /// </summary>
        public Guid LeftMicrophoneId { get; set; }

        public string LeftMicrophoneSerialNumber { get; set; }

        public double LeftMicrophoneReferenceSensitivity { get; set; }

        public double LeftMicrophoneMeasurementSensitivity { get; set; }

        public DateTime LeftMicrophoneCalibrationDate { get; set; }

        /// <summary>
        /// This right-side block mirrors the left-side fields one for one.
        /// </summary>
        public Guid RightMicrophoneId { get; set; }

        public string RightMicrophoneSerialNumber { get; set; }

        public double RightMicrophoneReferenceSensitivity { get; set; }

        public double RightMicrophoneMeasurementSensitivity { get; set; }

        public DateTime RightMicrophoneCalibrationDate { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
