/*
 * Holds a worker function type id, a company id and a name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerFunctionTypeDto
    {
        public Guid WorkerFunctionTypeGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
