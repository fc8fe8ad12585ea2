/*
 * Holds a user name and a password, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class SystemUserRequestDto
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
