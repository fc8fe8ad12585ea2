/*
 * Pairs a user Guid with an optional new account expiration date.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UpdateAccountExpirationDateDataDto
    {
        public Guid UserGuid { get; set; }

        public DateTime? AccountExpirationDate { get; set; }
    }
}
