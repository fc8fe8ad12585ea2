/*
 * Pairs a user id with an ActiveStatus string; no logic.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UpdateUserActiveStatusDto
    {
        public Guid UserGuid { get; set; }

        public string ActiveStatus { get; set; }
    }
}
