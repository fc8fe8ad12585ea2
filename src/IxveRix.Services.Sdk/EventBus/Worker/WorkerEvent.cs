/*
 * Event body naming a worker and its company, read from JSON bus messages.
 */
using System;
using IxveRix.Services.Sdk.EventBus.Common;

namespace IxveRix.Services.Sdk.EventBus.Worker
{
    public sealed class WorkerEvent : EventBase
    {
        public Guid WorkerGuid { get; set; }

        public Guid CompanyGuid { get; set; }
    }
}
