/*
 * Holds an Rfid string and an IsHub flag, false by default.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class FusionConnectDataDto
    {
        public string Rfid { get; set; }

        public bool IsHub { get; set; }
    }
}
