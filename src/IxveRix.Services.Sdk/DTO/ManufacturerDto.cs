/*
 * Carries a manufacturer's Guid, name, company and optional parent manufacturer Guid.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ManufacturerDto
    {
        public Guid ManufacturerGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public Guid? ParentManufacturerGuid { get; set; }

        public string Name { get; set; }
    }
}
