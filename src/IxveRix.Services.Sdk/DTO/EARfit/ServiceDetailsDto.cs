/*
 * Describes a running service as five strings: name, environment, URL, version and database name.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class ServiceDetailsDto
    {
        public string ServiceName { get; set; }

        public string EnvironmentName { get; set; }

        public string Url { get; set; }

        public string Version { get; set; }

        public string DatabaseName { get; set; }
    }
}
