/*
 * Adds AreaGuid to the CompanyGuid inherited from CompanySyncDto, so each area names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class AreaSyncDto : CompanySyncDto
    {
        public Guid AreaGuid { get; set; }
    }
}
