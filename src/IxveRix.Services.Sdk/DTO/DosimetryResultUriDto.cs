/*
 * Holds a single BlobUrl string; no other data or logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DosimetryResultUriDto
    {
        public string BlobUrl { get; set; }
    }
}
