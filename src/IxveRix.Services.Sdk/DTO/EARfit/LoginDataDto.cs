/*
 * Holds a plain username and password pair, both as strings.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class LoginDataDto
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
