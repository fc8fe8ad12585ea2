/*
 * Adds WorkerGuid to the inherited CompanyGuid, so each worker names its company.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Entities
{
    public class WorkerSyncDto : CompanySyncDto
    {
        public Guid WorkerGuid { get; set; }
    }
}
