/*
 * Holds a country code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CountryDto
    {
        public string CountryCode { get; set; }

        public string Name { get; set; }
    }
}
