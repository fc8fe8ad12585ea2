/*
 * Links a worker to a function type by pairing WorkerGuid with WorkerFunctionTypeGuid. It derives
 * from BaseSyncEntityDto directly, so, unlike WorkerSyncDto, it has no CompanyGuid.
 */
using IxveRix.Services.Sdk.DTO.DataSync.Base;
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class WorkerFunctionSyncDto : BaseSyncEntityDto
    {
        public Guid WorkerGuid { get; set; }

        public Guid WorkerFunctionTypeGuid { get; set; }
    }
}
