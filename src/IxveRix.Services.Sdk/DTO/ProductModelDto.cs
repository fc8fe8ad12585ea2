/*
 * Holds a product model id, a company id, an integer product type id, and SKU, model number and
 * name strings; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductModelDto
    {
        public Guid ProductModelGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public int ProductTypeId { get; set; }

        public string Sku { get; set; }

        public string ModelNumber { get; set; }

        public string Name { get; set; }
    }
}
