/*
 * Describes one stored version: its value, file name and URL, whether it is flagged as latest,
 * when it was uploaded, and a download total held as a long.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class VersionStatsDto
    {
        public string Value { get; set; }

        public string FileName { get; set; }

        public string FileUrl { get; set; }

        public bool Latest { get; set; }

        public DateTimeOffset Uploaded { get; set; }

        public long Downloads { get; set; }

        /// <summary>
        /// Splits downloads by country through VersionStatsItemDto; nothing here makes their sum
        /// equal Downloads.
        /// </summary>
        public VersionStatsItemDto[] CoutryStats { get; set; }
    }
}
