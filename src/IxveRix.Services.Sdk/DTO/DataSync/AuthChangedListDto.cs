/*
 * Carries the changed users as UserSyncDto elements, with the SyncDate inherited from
 * BaseChangedListDto. Users stays null until it is assigned.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using IxveRix.Services.Sdk.DTO.DataSync.Entities;

namespace IxveRix.Services.Sdk.DTO.DataSync
{
    public class AuthChangedListDto : BaseChangedListDto
    {
        public UserSyncDto[] Users { get; set; }
    }
}
