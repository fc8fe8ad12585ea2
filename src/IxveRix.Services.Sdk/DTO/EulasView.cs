/*
 * Wraps an array of EulaNotification items; the array is null until set.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EulasView
    {
        public EulaNotification[] Eulas { get; set; }
    }
}
