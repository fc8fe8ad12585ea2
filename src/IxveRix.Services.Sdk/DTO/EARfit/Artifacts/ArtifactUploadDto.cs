/*
 * Holds Key, Value and FileName strings; ArtifactDropDto has the same Key and Value without
 * FileName.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class ArtifactUploadDto
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string FileName { get; set; }
    }
}
