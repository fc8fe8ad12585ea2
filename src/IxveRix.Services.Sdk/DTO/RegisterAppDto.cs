/*
 * Holds a single ApplicationName string; no other data or logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class RegisterAppDto
    {
        public string ApplicationName { get; set; }
    }
}
