/*
 * Carries a product type's id, code, name and optional parent type id.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductTypeDto
    {
        public int ProductTypeId { get; set; }

        public int? ParentProductTypeId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
