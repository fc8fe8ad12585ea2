/*
 * Gives the Key, Value, FileName and FileUrl strings of one entry, the shape each
 * VersionSummaryDto slot uses.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class VersionSummaryItemDto
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string FileName { get; set; }

        public string FileUrl { get; set; }
    }
}
