/*
 * Holds a product model id and a company id; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AddProductModelFavoriteDto
    {
        public Guid ProductModelGuid { get; set; }

        public Guid CompanyGuid { get; set; }
    }
}
