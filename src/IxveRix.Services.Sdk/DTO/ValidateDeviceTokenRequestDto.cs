/*
 * Pairs a device serial with a device token, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ValidateDeviceTokenRequestDto
    {
        public string DeviceSerial { get; set; }

        public string DeviceToken { get; set; }
    }
}
