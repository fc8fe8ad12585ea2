/*
 * Narrows the event provider to worker events and adds a string-returning PrintMe.
 */
using IxveRix.Services.Sdk.EventBus.Common;

namespace IxveRix.Services.Sdk.EventBus.Worker
{
    public interface IWorkerEventProvider : IEventProvider<WorkerEvent>
    {
        string PrintMe();
    }
}
