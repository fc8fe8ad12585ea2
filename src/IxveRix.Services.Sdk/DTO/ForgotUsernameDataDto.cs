/*
 * Holds a single Email string; no other data or logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ForgotUsernameDataDto
    {
        public string Email { get; set; }
    }
}
