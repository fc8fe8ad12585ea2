/*
 * Holds an IsAlive flag, false by default, and an Error string.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ServiceStatusDto
    {
        public bool IsAlive { get; set; }

        public string Error { get; set; }
    }
}
