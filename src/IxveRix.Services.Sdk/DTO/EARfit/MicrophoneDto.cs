/*
 * Auditable microphone record keyed by a Guid. It carries a serial number and read-only
 * collections of measurements and baselines, and either collection is null unless assigned.
 */
using System;
using System.Collections.Generic;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class MicrophoneDto : AuditableDto<Guid>
    {
        public string MicrophoneSn { get; set; }

        public IReadOnlyCollection<MicrophoneMeasurementDto> Measurements { get; set; }

        public IReadOnlyCollection<MicrophoneBaselineDto> Baselines { get; set; }
    }
}
