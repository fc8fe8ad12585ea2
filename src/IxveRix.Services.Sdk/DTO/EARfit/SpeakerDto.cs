/*
 * Auditable speaker record keyed by a Guid. It holds a serial number and a read-only collection of
 * SpeakerHistoryDto entries, which is null unless assigned.
 */
using System;
using System.Collections.Generic;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class SpeakerDto : AuditableDto<Guid>
    {
        public string SpeakerSn { get; set; }

        public IReadOnlyCollection<SpeakerHistoryDto> SpeakerHistoryList { get; set; }
    }
}
