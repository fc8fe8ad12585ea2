/*
 * Holds a result id, a product model id and a product name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CustomFitTestResultDto
    {
        public Guid Id { get; set; }

        public Guid ProductModelGuid { get; set; }

        public string ProductName { get; set; }
    }
}
