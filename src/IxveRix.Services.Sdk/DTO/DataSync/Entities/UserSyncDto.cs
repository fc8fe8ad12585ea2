/*
 * Adds UserGuid to the inherited CompanyGuid, so each user names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class UserSyncDto : CompanySyncDto
    {
        public Guid UserGuid { get; set; }
    }
}
