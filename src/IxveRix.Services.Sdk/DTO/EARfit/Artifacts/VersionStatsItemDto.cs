/*
 * Holds one country's download count, as a long, for VersionStatsDto.CoutryStats.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class VersionStatsItemDto
    {
        public string Country { get; set; }

        public long Downloads { get; set; }
    }
}
