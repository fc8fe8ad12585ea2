/*
 * Holds only Key and Value strings, the same pair ArtifactUploadDto has without its FileName.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class ArtifactDropDto
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
