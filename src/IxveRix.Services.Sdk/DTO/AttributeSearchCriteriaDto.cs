/*
 * Wraps an array of conditions under OrConditions; the array is null until set.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AttributeSearchCriteriaDto
    {
        public AttributeSearchConditionDto[] OrConditions { get; set; }
    }
}
