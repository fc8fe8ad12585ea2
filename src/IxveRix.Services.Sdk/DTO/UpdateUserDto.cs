/*
 * Holds a user id, a user name and a list of role strings; the list is null until set.
 */
using System;
using System.Collections.Generic;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UpdateUserDto
    {
        public Guid UserGuid { get; set; }

        public string Username { get; set; }

        public List<string> Roles { get; set; }
    }
}
