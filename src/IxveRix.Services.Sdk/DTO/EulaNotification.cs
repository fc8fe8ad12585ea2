/*
 * Holds an integer EULA id, a version and a name.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EulaNotification
    {
        public int EulaId { get; set; }

        public string Version { get; set; }

        public string Name { get; set; }
    }
}
