/*
 * Passes handlers the id of the message an event came from.
 */
namespace IxveRix.Services.Sdk.EventBus.Common
{
    public sealed class EventHandlingContext
    {
        public string MessageId { get; set; }
    }
}
