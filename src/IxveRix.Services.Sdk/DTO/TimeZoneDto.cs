/*
 * Holds a time zone id string and a name.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class TimeZoneDto
    {
        public string TimeZoneId { get; set; }

        public string Name { get; set; }
    }
}
