/*
 * Holds one microphone measurement: two sensitivities, calibration and verification dates, a
 * verification status and result, two RMS values and three double arrays.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class MicrophoneMeasurementDto
    {
        public double ReferenceMicrophoneSensitivity { get; set; }

        public double MeasurementMicrophoneSensitivity { get; set; }

        /// <summary>
        /// These dates are non-nullable, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime CalibrationDate { get; set; }

        public DateTime BaselineCaptured { get; set; }

        public DateTime LastVerificationDate { get; set; }

        public MicrophoneVerificationStatusDto VerificationStatus { get; set; }

        /// <summary>
        /// HasVerificationPassed is nullable, so null stays distinct from false.
        /// </summary>
        public bool? HasVerificationPassed { get; set; }

        public double VerifyRmsSplxZ { get; set; }

        public double VerifyRmsSplyZ { get; set; }

        /// <summary>
        /// Nothing here fixes the lengths of these three arrays or ties them to one another.
        /// </summary>
        public double[] SPL_REF_OB { get; set; }

        public double[] SPL_MEAS_OB { get; set; }

        public double[] H3_OB { get; set; }
    }
}
