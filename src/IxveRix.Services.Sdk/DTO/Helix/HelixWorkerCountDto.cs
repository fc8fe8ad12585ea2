/*
 * Three integer worker counts, for total, archived and in program; zero by default.
 */
namespace IxveRix.Services.Sdk.DTO.Helix
{
    public sealed class HelixWorkerCountDto
    {
        public int TotalCount { get; set; }

        public int ArchivedCount { get; set; }

        public int InProgramCount { get; set; }
    }
}
