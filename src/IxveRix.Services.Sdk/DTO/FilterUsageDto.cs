/*
 * Holds an Rfid string and a double Usage value.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class FilterUsageDto
    {
        public string Rfid { get; set; }

        public double Usage { get; set; }
    }
}
