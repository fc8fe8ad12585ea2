/*
 * Holds a feature code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class HearingFeatureDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
