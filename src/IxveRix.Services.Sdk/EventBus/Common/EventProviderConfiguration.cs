/*
 * Names the Service Bus connection string, topic and subscription a provider reads from.
 */
namespace IxveRix.Services.Sdk.EventBus.Common
{
    public sealed class EventProviderConfiguration
    {
        public string ConnectionString { get; set; }

        public string TopicName { get; set; }

        public string SubscriptionName { get; set; }
    }
}
