/*
 * Handles typed events with a context and, separately, exceptions; contravariant in the event
 * type.
 */
using System;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.EventBus.Common
{
    public interface IEventHandler<in TEvent> where TEvent : EventBase, new()
    {
        Task HandleEventAsync(TEvent @event, EventHandlingContext context);

        Task HandleExceptionAsync(Exception exception);

    }
}
