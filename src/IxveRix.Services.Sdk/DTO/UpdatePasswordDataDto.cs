/*
 * Holds a user name, the current password and a new password.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UpdatePasswordDataDto
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string NewPassword { get; set; }
    }
}
