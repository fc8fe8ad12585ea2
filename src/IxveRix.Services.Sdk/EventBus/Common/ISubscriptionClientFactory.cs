/*
 * Builds an Azure Service Bus subscription client from event provider configuration.
 */
using Microsoft.Azure.ServiceBus;

namespace IxveRix.Services.Sdk.EventBus.Common
{
    public interface ISubscriptionClientFactory
    {
        ISubscriptionClient CreateSubscriptionClient(EventProviderConfiguration configuration);
    }
}
