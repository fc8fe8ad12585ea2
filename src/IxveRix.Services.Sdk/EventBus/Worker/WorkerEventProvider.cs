/*
 * Listens on the Service Bus subscription named by its configuration. It decodes each message body
 * from UTF-8 JSON into a WorkerEvent and passes it, with the message id, to every handler
 * registered at that moment, in order of registration. The subscription client is built from the
 * factory on first use, so CloseAsync does nothing if no earlier call needed it. Handlers may be
 * added or removed from other threads: the list is locked and copied before each dispatch. Nothing
 * is received until BeginEventHandlingAsync registers the callbacks.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.EventBus.Common;
using Microsoft.Azure.ServiceBus;
using Newtonsoft.Json;

namespace IxveRix.Services.Sdk.EventBus.Worker
{
    public sealed class WorkerEventProvider : IWorkerEventProvider
    {
        private readonly EventProviderConfiguration _configuration;
        private readonly ISubscriptionClientFactory _subscriptionClientFactory;
        private readonly List<IEventHandler<WorkerEvent>> _eventHandlers = new List<IEventHandler<WorkerEvent>>();
        private ISubscriptionClient _subscriptionClient;

        public WorkerEventProvider(EventProviderConfiguration configuration, ISubscriptionClientFactory subscriptionClientFactory)
        {
            _configuration = configuration;
            _subscriptionClientFactory = subscriptionClientFactory;
        }

        private ISubscriptionClient SubscriptionClient =>
            _subscriptionClient ??= _subscriptionClientFactory.CreateSubscriptionClient(_configuration);

        public Task BeginEventHandlingAsync()
        {
            SubscriptionClient.RegisterMessageHandler(HandleMessageAsync, HandleReceivedExceptionAsync);
            return Task.CompletedTask;
        }

        public void AddEventHandler(IEventHandler<WorkerEvent> eventHandler)
        {
            lock (_eventHandlers)
            {
                _eventHandlers.Add(eventHandler);
            }
        }

        public bool RemoveEventHandler(IEventHandler<WorkerEvent> eventHandler)
        {
            lock (_eventHandlers)
            {
                return _eventHandlers.Remove(eventHandler);
            }
        }

        public async Task<bool> SubscriptionExistsAsync()
        {
            try
            {
                // Only the not-found exception becomes false; any other failure of the rules call
                // reaches the caller.
                await SubscriptionClient.GetRulesAsync();
                return true;
            }
            catch (MessagingEntityNotFoundException)
            {
                return false;
            }
        }

        public Task CloseAsync()
        {
            return _subscriptionClient == null ? Task.CompletedTask : _subscriptionClient.CloseAsync();
        }

        public string PrintMe()
        {
            return $"WorkerEventProvider: topic {_configuration.TopicName}, subscription {_configuration.SubscriptionName}";
        }

        private async Task HandleMessageAsync(Message message, CancellationToken cancellationToken)
        {
            var workerEvent = JsonConvert.DeserializeObject<WorkerEvent>(Encoding.UTF8.GetString(message.Body));
            var context = new EventHandlingContext { MessageId = message.MessageId };

            foreach (var eventHandler in CurrentEventHandlers())
            {
                // Handlers run one after another. If one throws, the rest are skipped for this
                // message and the exception goes back to the subscription client.
                await eventHandler.HandleEventAsync(workerEvent, context);
            }
        }

        private async Task HandleReceivedExceptionAsync(ExceptionReceivedEventArgs eventArgs)
        {
            foreach (var eventHandler in CurrentEventHandlers())
            {
                await eventHandler.HandleExceptionAsync(eventArgs.Exception);
            }
        }

        /// <summary>
        /// A copy is returned so a handler can add or remove handlers during dispatch without
        /// changing the list being iterated.
        /// </summary>
        private IEventHandler<WorkerEvent>[] CurrentEventHandlers()
        {
            lock (_eventHandlers)
            {
                return _eventHandlers.ToArray();
            }
        }
    }
}
