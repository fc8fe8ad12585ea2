// Stand-in for the Service Bus client factory: makes clients of the in-memory bus.
using IxveRix.Services.Sdk.EventBus.Common;
using Microsoft.Azure.ServiceBus;

namespace IxveRix.ServiceBus.Stub
{
    public sealed class InMemorySubscriptionClientFactory : ISubscriptionClientFactory
    {
        private readonly InMemoryServiceBus _serviceBus;

        public InMemorySubscriptionClientFactory(InMemoryServiceBus serviceBus)
        {
            _serviceBus = serviceBus;
        }

        public ISubscriptionClient CreateSubscriptionClient(EventProviderConfiguration configuration)
        {
            var client = new InMemorySubscriptionClient(_serviceBus, configuration.TopicName, configuration.SubscriptionName);
            _serviceBus.Add(client);
            return client;
        }
    }
}
