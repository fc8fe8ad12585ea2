/*
 * Adds OrgUnitGuid to the inherited CompanyGuid, so each org unit names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class OrgUnitSyncDto : CompanySyncDto
    {
        public Guid OrgUnitGuid { get; set; }
    }
}
