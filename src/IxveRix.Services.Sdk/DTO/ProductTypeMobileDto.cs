/*
 * Holds an integer product type id, a code and a name.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductTypeMobileDto
    {
        public int ProductTypeId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
