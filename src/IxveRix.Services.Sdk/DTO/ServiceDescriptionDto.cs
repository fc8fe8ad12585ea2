/*
 * Holds a service name and a version, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ServiceDescriptionDto
    {
        public string Name { get; set; }

        public string Version { get; set; }
    }
}
