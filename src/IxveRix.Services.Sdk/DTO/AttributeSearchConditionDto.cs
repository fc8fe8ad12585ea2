/*
 * Holds a product type code and an operator code, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AttributeSearchConditionDto
    {
        public string ProductTypeCode { get; set; }

        public string OperatorCode { get; set; }
    }
}
