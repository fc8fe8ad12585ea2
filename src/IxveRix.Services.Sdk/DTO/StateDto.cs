/*
 * Holds a country code, a state code and a name.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class StateDto
    {
        public string CountryCode { get; set; }

        public string StateCode { get; set; }

        public string Name { get; set; }
    }
}
