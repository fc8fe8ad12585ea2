/*
 * Holds a user id, name, company Guid, token and one boolean flag.
 */
using System;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    /// <summary>
    /// Derives from BaseDto&lt;Guid&gt; rather than AuditableDto, so a user carries an Id but no
    /// deletion, change or Etag fields.
    /// </summary>
    public sealed class UserDto : BaseDto<Guid>
    {
        public string Username { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Token { get; set; }

        public bool Is3MUser { get; set; }
    }
}
