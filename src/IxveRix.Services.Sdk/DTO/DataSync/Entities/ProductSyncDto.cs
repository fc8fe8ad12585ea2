/*
 * Adds ProductGuid to the inherited CompanyGuid, so each product names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class ProductSyncDto : CompanySyncDto
    {
        public Guid ProductGuid { get; set; }
    }
}
