/*
 * Adds ProductTagGuid to the inherited CompanyGuid, so each product tag names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class ProductTagSyncDto : CompanySyncDto
    {
        public Guid ProductTagGuid { get; set; }
    }
}
