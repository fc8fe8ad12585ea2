/*
 * Drives WorkerEventProvider over an InMemoryServiceBus. Published JSON-serialized WorkerEvents
 * must reach registered handlers in publish order, with a message id in the context. Removing a
 * handler or closing the provider must stop delivery, and an exception from HandleEventAsync must
 * come back through the same handler's HandleExceptionAsync. The subscription must exist on the
 * bus before BeginEventHandlingAsync is called, and the assertions run straight after each awaited
 * publish.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxveRix.ServiceBus.Stub;
using IxveRix.Services.Sdk.EventBus.Common;
using IxveRix.Services.Sdk.EventBus.Worker;
using Newtonsoft.Json;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // V1: the worker event provider over the in-memory Service Bus.
    public class WorkerEventTests
    {
        /// <summary>
        /// Records each delivered event with its context, in arrival order, plus every exception
        /// passed back. Throws makes HandleEventAsync fail before anything is recorded.
        /// </summary>
        private sealed class RecordingHandler : IEventHandler<WorkerEvent>
        {
            public List<(WorkerEvent Event, EventHandlingContext Context)> Events { get; } = new List<(WorkerEvent, EventHandlingContext)>();

            public List<Exception> Exceptions { get; } = new List<Exception>();

            public bool Throws { get; set; }

            public Task HandleEventAsync(WorkerEvent @event, EventHandlingContext context)
            {
                if (Throws) throw new InvalidOperationException("handler failed");
                Events.Add((@event, context));
                return Task.CompletedTask;
            }

            public Task HandleExceptionAsync(Exception exception)
            {
                Exceptions.Add(exception);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// The topic and subscription names must match those given to CreateSubscription and
        /// PublishAsync, or no message reaches the provider.
        /// </summary>
        private static readonly EventProviderConfiguration Configuration = new EventProviderConfiguration
        {
            ConnectionString = "Endpoint=sb://127.0.0.1/", TopicName = "workers", SubscriptionName = "sdk"
        };

        [Fact]
        public async Task PublishedWorkerEventsReachTheHandler()
        {
            var bus = new InMemoryServiceBus();
            bus.CreateSubscription("workers", "sdk");
            IWorkerEventProvider provider = new WorkerEventProvider(Configuration, new InMemorySubscriptionClientFactory(bus));
            var handler = new RecordingHandler();
            provider.AddEventHandler(handler);
            await provider.BeginEventHandlingAsync();
            var created = new WorkerEvent { WorkerGuid = Guid.NewGuid(), ActionType = ActionType.Create };
            var deleted = new WorkerEvent { WorkerGuid = Guid.NewGuid(), ActionType = ActionType.Delete };

            // The assertions run straight after these awaits, so delivery must be complete by the
            // time PublishAsync returns.
            await bus.PublishAsync("workers", JsonConvert.SerializeObject(created));
            await bus.PublishAsync("workers", JsonConvert.SerializeObject(deleted));

            // Comparing arrays checks order too: the create event first, then the delete.
            Assert.Equal(new[] { (created.WorkerGuid, ActionType.Create), (deleted.WorkerGuid, ActionType.Delete) },
                handler.Events.ConvertAll(x => (x.Event.WorkerGuid, x.Event.ActionType)));
            Assert.NotNull(handler.Events[0].Context.MessageId);
            Assert.True(await provider.SubscriptionExistsAsync());
            Assert.Contains("workers", provider.PrintMe());

            // After removal, the next publish leaves the count at two. A second removal returns
            // false because the handler is no longer registered.
            Assert.True(provider.RemoveEventHandler(handler));
            await bus.PublishAsync("workers", JsonConvert.SerializeObject(created));
            Assert.Equal(2, handler.Events.Count);
            Assert.False(provider.RemoveEventHandler(handler));
        }

        [Fact]
        public async Task HandlerExceptionReachesHandleExceptionAndMissingSubscriptionIsFalse()
        {
            var bus = new InMemoryServiceBus();
            var provider = new WorkerEventProvider(Configuration, new InMemorySubscriptionClientFactory(bus));
            // Before CreateSubscription runs, the provider must report the subscription as
            // missing.
            Assert.False(await provider.SubscriptionExistsAsync());

            bus.CreateSubscription("workers", "sdk");
            var handler = new RecordingHandler { Throws = true };
            provider.AddEventHandler(handler);
            await provider.BeginEventHandlingAsync();
            await bus.PublishAsync("workers", JsonConvert.SerializeObject(new WorkerEvent { WorkerGuid = Guid.NewGuid() }));

            // Assert.Single also proves the failing event was reported exactly once.
            Assert.Equal("handler failed", Assert.Single(handler.Exceptions).Message);

            // After CloseAsync, the still-throwing handler receives nothing more, so the exception
            // count stays at one.
            await provider.CloseAsync();
            await bus.PublishAsync("workers", JsonConvert.SerializeObject(new WorkerEvent()));
            Assert.Single(handler.Exceptions);
        }
    }
}
