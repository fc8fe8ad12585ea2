using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UpdateUserDto
    {
        public Guid UserGuid { get; set; }

        public string Username { get; set; }
    }
}
