/*
 * Declares an event source that holds registered handlers, starts event handling, checks whether
 * its subscription exists and closes, mostly asynchronously.
 */
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.EventBus.Common
{
    public interface IEventProvider<out TEvent> 
        where TEvent : EventBase, new()
    {
        Task BeginEventHandlingAsync();

        void AddEventHandler(IEventHandler<TEvent> eventHandler);

        bool RemoveEventHandler(IEventHandler<TEvent> eventHandler);

        Task<bool> SubscriptionExistsAsync();

        Task CloseAsync();
    }
}
