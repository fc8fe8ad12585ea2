/*
 * Holds a worker id and an integer fit test count.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerFitTestInfoDto
    {
        public Guid WorkerGuid { get; set; }

        public int FitTestCount { get; set; }
    }
}
