/*
 * Holds an attribute id, a product model id, an integer attribute type id and a string value.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AttributeDto
    {
        public Guid AttributeGuid { get; set; }

        public Guid ProductModelGuid { get; set; }

        public int AttributeTypeId { get; set; }

        public string Value { get; set; }
    }
}
