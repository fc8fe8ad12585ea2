/*
 * Holds a protector as a Guid id, a name and an integer Nrr.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class ProductDto
    {
        public Guid ProtectorId { get; set; }

        public string ProtectorName { get; set; }

        public int Nrr { get; set; }
    }
}
