// Stand-in for Microsoft.Azure.ServiceBus.SubscriptionClient over the in-memory bus.
// Members that no job calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.ServiceBus;
using Microsoft.Azure.ServiceBus.Core;

namespace IxveRix.ServiceBus.Stub
{
    public sealed class InMemorySubscriptionClient : ISubscriptionClient
    {
        private readonly InMemoryServiceBus _serviceBus;
        private Func<Message, CancellationToken, Task> _messageHandler;
        private Func<ExceptionReceivedEventArgs, Task> _exceptionHandler;

        public InMemorySubscriptionClient(InMemoryServiceBus serviceBus, string topicPath, string subscriptionName)
        {
            _serviceBus = serviceBus;
            TopicPath = topicPath;
            SubscriptionName = subscriptionName;
        }

        public string TopicPath { get; }

        public string SubscriptionName { get; }

        public bool IsClosedOrClosing { get; private set; }

        public string Path => TopicPath + "/Subscriptions/" + SubscriptionName;

        public void RegisterMessageHandler(Func<Message, CancellationToken, Task> handler, Func<ExceptionReceivedEventArgs, Task> exceptionReceivedHandler)
        {
            // A second call silently replaces the handlers here, whereas the real client throws
            // InvalidOperationException once a message handler is registered.
            _messageHandler = handler;
            _exceptionHandler = exceptionReceivedHandler;
        }

        public Task<IEnumerable<RuleDescription>> GetRulesAsync()
        {
            if (!_serviceBus.SubscriptionExists(TopicPath, SubscriptionName))
            {
                throw new MessagingEntityNotFoundException($"Subscription {Path} not found.");
            }

            // Always gives one $Default rule with a TrueFilter, whereas the real client reads the
            // subscription's actual rules from the service.
            IEnumerable<RuleDescription> rules = new[] { new RuleDescription(RuleDescription.DefaultRuleName, new TrueFilter()) };
            return Task.FromResult(rules);
        }

        public Task CloseAsync()
        {
            IsClosedOrClosing = true;
            return Task.CompletedTask;
        }

        internal async Task DeliverAsync(Message message, CancellationToken cancellationToken)
        {
            if (_messageHandler == null)
            {
                return;
            }

            // The real client abandons a message whose handler throws, so it is delivered again.
            // Here the message is reported once to the exception handler and then dropped.
            try
            {
                await _messageHandler(message, cancellationToken);
            }
            catch (Exception exception)
            {
                await _exceptionHandler(new ExceptionReceivedEventArgs(exception, "UserCallback", "in-memory", Path, ClientId));
            }
        }

        public string ClientId => "in-memory-" + SubscriptionName;
        public bool OwnsConnection => true;
        public TimeSpan OperationTimeout { get; set; }
        public ServiceBusConnection ServiceBusConnection => throw new NotSupportedException();
        public IList<ServiceBusPlugin> RegisteredPlugins => throw new NotSupportedException();
        public int PrefetchCount { get; set; }
        public ReceiveMode ReceiveMode => ReceiveMode.PeekLock;
        public void RegisterPlugin(ServiceBusPlugin serviceBusPlugin) => throw new NotSupportedException();
        public void UnregisterPlugin(string serviceBusPluginName) => throw new NotSupportedException();
        public void RegisterMessageHandler(Func<Message, CancellationToken, Task> handler, MessageHandlerOptions messageHandlerOptions) => throw new NotSupportedException();
        public void RegisterSessionHandler(Func<IMessageSession, Message, CancellationToken, Task> handler, Func<ExceptionReceivedEventArgs, Task> exceptionReceivedHandler) => throw new NotSupportedException();
        public void RegisterSessionHandler(Func<IMessageSession, Message, CancellationToken, Task> handler, SessionHandlerOptions sessionHandlerOptions) => throw new NotSupportedException();
        public Task CompleteAsync(string lockToken) => throw new NotSupportedException();
        public Task AbandonAsync(string lockToken, IDictionary<string, object> propertiesToModify = null) => throw new NotSupportedException();
        public Task DeadLetterAsync(string lockToken, IDictionary<string, object> propertiesToModify = null) => throw new NotSupportedException();
        public Task DeadLetterAsync(string lockToken, string deadLetterReason, string deadLetterErrorDescription = null) => throw new NotSupportedException();
        public Task AddRuleAsync(string ruleName, Filter filter) => throw new NotSupportedException();
        public Task AddRuleAsync(RuleDescription description) => throw new NotSupportedException();
        public Task RemoveRuleAsync(string ruleName) => throw new NotSupportedException();
    }
}
