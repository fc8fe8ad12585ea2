/*
 * Adds WorkerFunctionTypeGuid to the inherited CompanyGuid, so each function type names its
 * company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class WorkerFunctionTypeSyncDto : CompanySyncDto
    {
        public Guid WorkerFunctionTypeGuid { get; set; }
    }
}
