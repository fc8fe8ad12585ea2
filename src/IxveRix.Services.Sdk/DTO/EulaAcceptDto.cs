/*
 * Holds a user id, an integer EULA id and a version string.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EulaAcceptDto
    {
        public Guid UserId { get; set; }

        public int EulaId { get; set; }

        public string Version { get; set; }
    }
}
