/*
 * Holds four VersionSummaryItemDto slots, for installer, firmware, languages and products. Any
 * slot is null until assigned.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class VersionSummaryDto
    {
        public VersionSummaryItemDto Installer { get; set; }

        public VersionSummaryItemDto Firmware { get; set; }

        public VersionSummaryItemDto Languages { get; set; }

        public VersionSummaryItemDto Products { get; set; }
    }
}
