/*
 * Holds an area id, a company id and a Namespace string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ConnectedAreaDto
    {
        public Guid AreaGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Namespace { get; set; }
    }
}
