/*
 * Pairs a worker function type with an array of worker Guids.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerFunctionUpdateDto
    {
        public Guid WorkerFunctionTypeGuid { get; set; }

        public Guid[] WorkerGuids { get; set; }
    }
}
