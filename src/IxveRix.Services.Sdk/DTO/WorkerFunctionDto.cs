/*
 * Holds an integer id, a worker id and a worker function type id.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerFunctionDto
    {
        public int WorkerFunctionId { get; set; }

        public Guid WorkerGuid { get; set; }

        public Guid WorkerFunctionTypeGuid { get; set; }
    }
}
