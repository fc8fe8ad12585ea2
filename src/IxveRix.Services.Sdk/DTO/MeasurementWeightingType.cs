/*
 * Measurement weighting types, numbered from 1, so zero names no member.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public enum MeasurementWeightingType : int
    {
        A = 1,
        C = 2,
        Z = 3,
        CMinusA = 4,
    }
}
