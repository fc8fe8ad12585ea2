/*
 * Adds ProductModelGuid to the inherited CompanyGuid, so each product model names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class ProductModelSyncDto : CompanySyncDto
    {
        public Guid ProductModelGuid { get; set; }
    }
}
