/*
 * Abstract base that adds to BaseDto's Id a deleted flag, a change timestamp, the ids of the
 * changing operator and application, a software version and an Etag. TId must be a value type.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit.Base
{
    public abstract class AuditableDto<TId> : BaseDto<TId>
        where TId : struct
    {
        public bool IsDeleted { get; set; }

        public DateTime ChangeTimestamp { get; set; }

        public Guid ChangeOperatorId { get; set; }

        public Guid ChangeApplicationId { get; set; }

        public string SoftwareVersion { get; set; }

        public string Etag { get; set; }
    }
}
