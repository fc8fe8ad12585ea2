/*
 * Carries changed product models and artifacts under one SyncDate. Product models carry a
 * CompanyGuid, while artifacts derive from BaseSyncEntityDto and carry none.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using IxveRix.Services.Sdk.DTO.DataSync.Entities;

namespace IxveRix.Services.Sdk.DTO.DataSync
{
    public class ProductChangedListDto : BaseChangedListDto
    {
        public ProductModelSyncDto[] ProductModels { get; set; }

        public ArtifactSyncDto[] Artifacts { get; set; }
    }
}
