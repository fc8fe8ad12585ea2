/*
 * Flat table of 98 doubles, one property per group and suffix. Each group has seven suffixes: 125,
 * 250, 500, 1000, 2000, 4000 and 8000. The L and R prefixes each have SplMeas, SplRef, Par, Unc
 * and h3 groups, B has only Par and Unc, and Coh comes last for L and R. Adding a suffix means
 * adding one property to every group.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public class ObDataDto
    {
        /// <summary>
        /// These are the L measured values, the first seven of the 35 L-prefixed properties.
        /// </summary>
        public double LSplMeas125 { get; set; }

        public double LSplMeas250 { get; set; }

        public double LSplMeas500 { get; set; }

        public double LSplMeas1000 { get; set; }

        public double LSplMeas2000 { get; set; }

        public double LSplMeas4000 { get; set; }

        public double LSplMeas8000 { get; set; }

        /// <summary>
        /// These are the L reference values, at the same seven suffixes as SplMeas.
        /// </summary>
        public double LSplRef125 { get; set; }

        public double LSplRef250 { get; set; }

        public double LSplRef500 { get; set; }

        public double LSplRef1000 { get; set; }

        public double LSplRef2000 { get; set; }

        public double LSplRef4000 { get; set; }

        public double LSplRef8000 { get; set; }

        /// <summary>
        /// These are the L Par values.
        /// </summary>
        public double LPar125 { get; set; }

        public double LPar250 { get; set; }

        public double LPar500 { get; set; }

        public double LPar1000 { get; set; }

        public double LPar2000 { get; set; }

        public double LPar4000 { get; set; }

        public double LPar8000 { get; set; }

        /// <summary>
        /// These are the L Unc values.
        /// </summary>
        public double LUnc125 { get; set; }

        public double LUnc250 { get; set; }

        public double LUnc500 { get; set; }

        public double LUnc1000 { get; set; }

        public double LUnc2000 { get; set; }

        public double LUnc4000 { get; set; }

        public double LUnc8000 { get; set; }

        /// <summary>
        /// Lh3 is followed directly by the suffix, so Lh3125 reads as h3 at 125 and Lh31000 as h3
        /// at 1000.
        /// </summary>
        public double Lh3125 { get; set; }

        public double Lh3250 { get; set; }

        public double Lh3500 { get; set; }

        public double Lh31000 { get; set; }

        public double Lh32000 { get; set; }

        public double Lh34000 { get; set; }

        public double Lh38000 { get; set; }

        /// <summary>
        /// These R groups mirror the L block above, in the same order and with the same seven
        /// suffixes.
        /// </summary>
        public double RSplMeas125 { get; set; }

        public double RSplMeas250 { get; set; }

        public double RSplMeas500 { get; set; }

        public double RSplMeas1000 { get; set; }

        public double RSplMeas2000 { get; set; }

        public double RSplMeas4000 { get; set; }

        public double RSplMeas8000 { get; set; }

        public double RSplRef125 { get; set; }

        public double RSplRef250 { get; set; }

        public double RSplRef500 { get; set; }

        public double RSplRef1000 { get; set; }

        public double RSplRef2000 { get; set; }

        public double RSplRef4000 { get; set; }

        public double RSplRef8000 { get; set; }

        public double RPar125 { get; set; }

        public double RPar250 { get; set; }

        public double RPar500 { get; set; }

        public double RPar1000 { get; set; }

        public double RPar2000 { get; set; }

        public double RPar4000 { get; set; }

        public double RPar8000 { get; set; }

        public double RUnc125 { get; set; }

        public double RUnc250 { get; set; }

        public double RUnc500 { get; set; }

        public double RUnc1000 { get; set; }

        public double RUnc2000 { get; set; }

        public double RUnc4000 { get; set; }

        public double RUnc8000 { get; set; }

        public double Rh3125 { get; set; }

        public double Rh3250 { get; set; }

        public double Rh3500 { get; set; }

        public double Rh31000 { get; set; }

        public double Rh32000 { get; set; }

        public double Rh34000 { get; set; }

        public double Rh38000 { get; set; }

        /// <summary>
        /// B has only Par and Unc, with no measured, reference or h3 groups.
        /// </summary>
        public double BPar125 { get; set; }

        public double BPar250 { get; set; }

        public double BPar500 { get; set; }

        public double BPar1000 { get; set; }

        public double BPar2000 { get; set; }

        public double BPar4000 { get; set; }

        public double BPar8000 { get; set; }

        public double BUnc125 { get; set; }

        public double BUnc250 { get; set; }

        public double BUnc500 { get; set; }

        public double BUnc1000 { get; set; }

        public double BUnc2000 { get; set; }

        public double BUnc4000 { get; set; }

        public double BUnc8000 { get; set; }

        /// <summary>
        /// The Coh groups exist for L and R only, not for B.
        /// </summary>
        public double LCoh125 { get; set; }

        public double LCoh250 { get; set; }

        public double LCoh500 { get; set; }

        public double LCoh1000 { get; set; }

        public double LCoh2000 { get; set; }

        public double LCoh4000 { get; set; }

        public double LCoh8000 { get; set; }

        public double RCoh125 { get; set; }

        public double RCoh250 { get; set; }

        public double RCoh500 { get; set; }

        public double RCoh1000 { get; set; }

        public double RCoh2000 { get; set; }

        public double RCoh4000 { get; set; }

        public double RCoh8000 { get; set; }
    }
}
