/*
 * Holds an integer ConnectedWorkerId, a worker Guid, a company id and an Rfid string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ConnectedWorkerDto
    {
        public int ConnectedWorkerId { get; set; }

        public Guid WorkerGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Rfid { get; set; }
    }
}
