/*
 * Adds CompanyGuid to BaseSyncEntityDto; most sync entities derive from it and add their own Guid
 * beside it.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class CompanySyncDto : BaseSyncEntityDto
    {
        public Guid CompanyGuid { get; set; }
    }
}
