/*
 * Auditable fit-test record keyed by a Guid Id. It ties a company, an employee and a session to
 * nested FilteredResultsDto and ObDataDto blocks, and holds left/right product, size and filter
 * ids with exposure figures and flags.
 */
using IxveRix.Services.Sdk.DTO.EARfit.Base;
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class FitTestResultDto: AuditableDto<Guid>
    {
        public Guid CompanyGuid { get; set; }

        public Guid EmployeeId { get; set; }

        /// <summary>
        /// FilteredResults and ObData are nested objects and stay null unless assigned, so readers
        /// must check them before reading fields.
        /// </summary>
        public FilteredResultsDto FilteredResults { get; set; }

        public ObDataDto ObData { get; set; }

        public FitTestStatusDto ResultStatus { get; set; }

        public DateTime VisitDate { get; set; }

        public Guid SessionId { get; set; }

        public double Exposure { get; set; }

        public double MaxAttenuatedExposure { get; set; }

        public double MinAttenuatedExposure { get; set; }

        public bool ShouldBeUsedInAdequacyCalculation { get; set; }

        /// <summary>
        /// Each side's product is given twice, once as a long id and once as a SKU string; nothing
        /// here keeps the two consistent.
        /// </summary>
        public long LeftProductId { get; set; }

        public long RightProductId { get; set; }

        public string LeftProductSku { get; set; }

        public string RightProductSku { get; set; }

        public long SizeLeftId { get; set; }

        public long SizeRightId { get; set; }

        /// <summary>
        /// Filters are recorded per side as a recommended id and a selected id, so the two can
        /// differ.
        /// </summary>
        public long RecommendedFilterLeftId { get; set; }

        public long SelectedFilterLeftId { get; set; }

        public long RecommendedFilterRightId { get; set; }

        public long SelectedFilterRightId { get; set; }

        public string VisitNotes { get; set; }

        /// <summary>
        /// VolumeSpeaker is a byte, so its range is 0 to 255.
        /// </summary>
        public byte VolumeSpeaker { get; set; }

        public bool WearingOtherPpe { get; set; }

        public bool IsAssigned { get; set; }

        public bool IsBaseline { get; set; }

        public bool Ansi_S12_71 { get; set; }
    }
}
