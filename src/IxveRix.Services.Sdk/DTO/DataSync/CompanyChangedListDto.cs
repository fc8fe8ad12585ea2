/*
 * Groups six arrays of changed company-side records under one inherited SyncDate. Every element
 * type is CompanySyncDto or derives from it, so each element carries a CompanyGuid beside its own
 * id. None of the arrays is initialised, so each is null unless set.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using IxveRix.Services.Sdk.DTO.DataSync.Entities;

namespace IxveRix.Services.Sdk.DTO.DataSync
{
    public class CompanyChangedListDto : BaseChangedListDto
    {
        public CompanySyncDto[] Companies { get; set; }

        public AreaSyncDto[] Areas { get; set; }

        public AreaTagSyncDto[] AreaTags { get; set; }

        public LocationSyncDto[] Locations { get; set; }

        public LocationTypeSyncDto[] LocationTypes { get; set; }

        public OrgUnitSyncDto[] OrgUnits { get; set; }
    }
}
