/*
 * Derives from BaseSyncEntityDto directly, not from CompanySyncDto, so an artifact carries only
 * ArtifactGuid and no CompanyGuid.
 */
using System;
namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class ArtifactSyncDto: Base.BaseSyncEntityDto
    {
        public Guid ArtifactGuid { get; set; }
    }
}
