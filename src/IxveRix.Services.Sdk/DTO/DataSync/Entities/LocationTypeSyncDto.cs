/*
 * Adds LocationTypeGuid to the inherited CompanyGuid, so each location type names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class LocationTypeSyncDto : CompanySyncDto
    {
        public Guid LocationTypeGuid { get; set; }
    }
}
