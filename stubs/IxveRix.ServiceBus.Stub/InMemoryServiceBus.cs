// Stand-in for an Azure Service Bus namespace: topics and their subscriptions kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.ServiceBus;

namespace IxveRix.ServiceBus.Stub
{
    public sealed class InMemoryServiceBus
    {
        private readonly HashSet<string> _subscriptions = new HashSet<string>();
        private readonly List<InMemorySubscriptionClient> _clients = new List<InMemorySubscriptionClient>();

        public void CreateSubscription(string topicName, string subscriptionName)
        {
            lock (_subscriptions) _subscriptions.Add(topicName + "/" + subscriptionName);
        }

        public bool SubscriptionExists(string topicName, string subscriptionName)
        {
            lock (_subscriptions) return _subscriptions.Contains(topicName + "/" + subscriptionName);
        }

        // Hands the message to the handler of every open client of the topic whose subscription exists.
        public async Task PublishAsync(string topicName, string body)
        {
            InMemorySubscriptionClient[] clients;
            lock (_clients) clients = _clients.Where(x => x.TopicPath == topicName && !x.IsClosedOrClosing).ToArray();

            // Unlike Azure Service Bus, which keeps a message in each subscription until it is
            // received, a subscription with no open client here never gets it.
            foreach (var client in clients.Where(x => SubscriptionExists(x.TopicPath, x.SubscriptionName)))
            {
                var message = new Message(Encoding.UTF8.GetBytes(body)) { MessageId = Guid.NewGuid().ToString() };
                await client.DeliverAsync(message, CancellationToken.None);
            }
        }

        internal void Add(InMemorySubscriptionClient client)
        {
            lock (_clients) _clients.Add(client);
        }
    }
}
