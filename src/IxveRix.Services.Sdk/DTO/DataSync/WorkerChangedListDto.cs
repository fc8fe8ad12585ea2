/*
 * Carries changed workers, their function types and the links between them under one SyncDate. A
 * WorkerFunctionSyncDto refers by Guid to entries of the other two arrays, which arrive in the
 * same payload.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using IxveRix.Services.Sdk.DTO.DataSync.Entities;

namespace IxveRix.Services.Sdk.DTO.DataSync
{
    public class WorkerChangedListDto : BaseChangedListDto
    {
        public WorkerSyncDto[] Workers { get; set; }

        public WorkerFunctionSyncDto[] WorkerFunctions { get; set; }

        public WorkerFunctionTypeSyncDto[] WorkerFunctionTypes { get; set; }
    }
}
