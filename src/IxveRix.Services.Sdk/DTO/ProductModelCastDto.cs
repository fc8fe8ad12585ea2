/*
 * Holds a product model id and a name; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ProductModelCastDto
    {
        public Guid ProductModelGuid { get; set; }

        public string Name { get; set; }
    }
}
