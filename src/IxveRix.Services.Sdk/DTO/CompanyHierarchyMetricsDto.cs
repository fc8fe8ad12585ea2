/*
 * Three integer counts, for org units, areas and locations; all default to zero.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CompanyHierarchyMetricsDto
    {
        public int OrgUnitCount { get; set; }

        public int AreaCount { get; set; }

        public int LocationCount { get; set; }
    }
}
