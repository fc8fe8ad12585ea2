/*
 * Adds AreaTagGuid to the inherited CompanyGuid, so each area tag names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class AreaTagSyncDto : CompanySyncDto
    {
        public Guid AreaTagGuid { get; set; }
    }
}
