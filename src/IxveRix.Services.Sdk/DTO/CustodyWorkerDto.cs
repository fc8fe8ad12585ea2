/*
 * Holds one worker id and nothing else; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CustodyWorkerDto
    {
        public Guid WorkerGuid { get; set; }
    }
}
