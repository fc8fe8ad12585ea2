/*
 * Holds one frequency, as an int, with its baseline and calibration values, as doubles.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class MicrophoneBaselineDto
    {
        public int Frequency { get; set; }

        public double Baseline { get; set; }

        public double Calibration { get; set; }
    }
}
