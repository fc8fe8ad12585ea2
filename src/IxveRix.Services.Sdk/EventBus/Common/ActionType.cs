/*
 * Enumerates change kinds; Unknown is zero, so it is the default.
 */
namespace IxveRix.Services.Sdk.EventBus.Common
{
    public enum ActionType
    {
        Unknown = 0,
        Create = 1,
        Update = 2,
        Delete = 3
    }
}
