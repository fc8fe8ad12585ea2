/*
 * Creates a new Service Bus subscription client on each call from the configuration's connection
 * string, topic and subscription names.
 */
using Microsoft.Azure.ServiceBus;

namespace IxveRix.Services.Sdk.EventBus.Common
{
    public sealed class SubscriptionClientFactory : ISubscriptionClientFactory
    {
        public ISubscriptionClient CreateSubscriptionClient(EventProviderConfiguration configuration)
        {
            return new SubscriptionClient(configuration.ConnectionString, configuration.TopicName, configuration.SubscriptionName);
        }
    }
}
