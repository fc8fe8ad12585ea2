/*
 * Abstract base that gives each derived event an ActionType property; no logic.
 */
namespace IxveRix.Services.Sdk.EventBus.Common
{
    public abstract class EventBase
    {
        public ActionType ActionType { get; set; }
    }
}
