/*
 * Holds a property type code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductPropertyTypeDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
