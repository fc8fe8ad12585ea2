/*
 * Holds a device serial with a user name and password, all strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class DeviceLoginRequestDto
    {
        public string DeviceSerial { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
