/*
 * Pairs an artifact Key with a Country string; nothing here checks either value.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class ArtifactDownloadDto
    {
        public string Key { get; set; }

        public string Country { get; set; }
    }
}
