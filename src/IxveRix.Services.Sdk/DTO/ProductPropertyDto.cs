/*
 * Holds a property id, a product model id, a property type code and a string value.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductPropertyDto
    {
        public Guid ProductPropertyGuid { get; set; }

        public Guid ProductModelGuid { get; set; }

        public string PropertyTypeCode { get; set; }

        public string Value { get; set; }
    }
}
