/*
 * Adds LocationGuid to the inherited CompanyGuid, so each location names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class LocationSyncDto : CompanySyncDto
    {
        public Guid LocationGuid { get; set; }
    }
}
