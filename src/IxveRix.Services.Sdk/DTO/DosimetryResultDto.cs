/*
 * Holds a file name and an integer measurement count.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DosimetryResultDto
    {
        public string FileName { get; set; }

        public int MeasurementCount { get; set; }
    }
}
