/*
 * Flat result record of doubles, floats and ints. Most groups come in L, R and B or left/right
 * variants, with no arrays, so every band or side is its own property.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public class FilteredResultsDto
    {
        public double FParL { get; set; }

        public double UfParL { get; set; }

        public double OutcomeL { get; set; }

        public double SealL { get; set; }

        public double FParR { get; set; }

        public double UfParR { get; set; }

        public double OutcomeR { get; set; }

        public double SealR { get; set; }

        public double FParB { get; set; }

        public double UfParB { get; set; }

        public double OutcomeB { get; set; }

        /// <summary>
        /// UfParLabB exists only with a B suffix and has no L or R counterpart.
        /// </summary>
        public double UfParLabB { get; set; }

        /// <summary>
        /// These twelve floats cover every combination of L or R, x or y, and the suffixes Z, A and
        /// C; they are float, unlike the doubles around them.
        /// </summary>
        public float LRmsSplxZ { get; set; }

        public float LRmsSplyZ { get; set; }

        public float RRmsSplxZ { get; set; }

        public float RRmsSplyZ { get; set; }

        public float LRmsSplxA { get; set; }

        public float LRmsSplyA { get; set; }

        public float RRmsSplxA { get; set; }

        public float RRmsSplyA { get; set; }

        public float LRmsSplxC { get; set; }

        public float LRmsSplyC { get; set; }

        public float RRmsSplxC { get; set; }

        public float RRmsSplyC { get; set; }

        /// <summary>
        /// These two counts are ints, while the thresholds that follow are doubles.
        /// </summary>
        public int SplValidationResults { get; set; }

        public int CoherenceValidationResults { get; set; }

        public double MinimumSplToForceError { get; set; }

        public double MinimumSplToForceRetryFitTest { get; set; }

        /// <summary>
        /// These five snake_case doubles keep their names as they stand; the last three follow the
        /// same L, R and B split as the fields above.
        /// </summary>
        public double u_fit { get; set; }

        public double u_measurement { get; set; }

        public double u_spectrum_L { get; set; }

        public double u_spectrum_R { get; set; }

        public double u_spectrum_B { get; set; }
    }
}
