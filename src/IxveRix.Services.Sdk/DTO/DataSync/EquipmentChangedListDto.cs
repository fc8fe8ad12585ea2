/*
 * Carries changed products and product tags under one inherited SyncDate. Both element types
 * derive from CompanySyncDto, and both arrays are null unless set.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using IxveRix.Services.Sdk.DTO.DataSync.Entities;

namespace IxveRix.Services.Sdk.DTO.DataSync
{
    public class EquipmentChangedListDto : BaseChangedListDto
    {
        public ProductSyncDto[] Products { get; set; }

        public ProductTagSyncDto[] ProductTags { get; set; }
    }
}
