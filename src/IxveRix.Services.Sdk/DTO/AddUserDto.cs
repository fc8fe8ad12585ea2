/*
 * Name, password and company id sent to AddUserAsync for a new user.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AddUserDto
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public Guid CompanyGuid { get; set; }
    }
}
