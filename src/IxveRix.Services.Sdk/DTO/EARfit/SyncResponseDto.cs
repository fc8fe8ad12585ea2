/*
 * Reports the result of a sync as four counters and seven per-type collections of
 * SyncMultiStatusResponseDto, one for each contract type that SyncRequestDto carries. TotalCount
 * is derived from the counters and is never serialized.
 */
using System;
using System.Collections.Generic;
using IxveRix.Services.Sdk.DTO.EARfit.Base;
using Newtonsoft.Json;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class SyncResponseDto
    {
        /// <summary>
        /// The constructor fills all seven collections with empty lists, so code that builds a
        /// response can Add to them without a null check. The setters are public, so a caller or a
        /// deserializer can still replace a list or set it to null.
        /// </summary>
        public SyncResponseDto()
        {
            CompanyResponseDtos = new List<SyncMultiStatusResponseDto<CompanyDto, Guid>>();
            OperatorResponseDtos = new List<SyncMultiStatusResponseDto<OperatorDto, Guid>>();
            EmployeeResponseDtos = new List<SyncMultiStatusResponseDto<EmployeeDto, Guid>>();
            MicrophoneResponseDtos = new List<SyncMultiStatusResponseDto<MicrophoneDto, Guid>>();
            SpeakerResponseDtos = new List<SyncMultiStatusResponseDto<SpeakerDto, Guid>>();
            SessionResponseDtos = new List<SyncMultiStatusResponseDto<SessionDto, Guid>>();
            FittestResponseDtos = new List<SyncMultiStatusResponseDto<FitTestResultDto, Guid>>();
        }

        public int SucceededCount { get; set; }

        public int ConflictedCount { get; set; }

        public int ErrorsCount { get; set; }

        public int ExternalCount { get; set; }

        /// <summary>
        /// TotalCount is recomputed on every read from the four counters. For example, 3 succeeded,
        /// 1 conflicted, 2 errors and 0 external give 6. JsonIgnore keeps it out of JSON, so it
        /// cannot disagree with the counters on the wire.
        /// </summary>
        [JsonIgnore]
        public int TotalCount => SucceededCount + ConflictedCount + ErrorsCount + ExternalCount;

        public ICollection<SyncMultiStatusResponseDto<CompanyDto, Guid>> CompanyResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<OperatorDto, Guid>> OperatorResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<EmployeeDto, Guid>> EmployeeResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<SpeakerDto, Guid>> SpeakerResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<MicrophoneDto, Guid>> MicrophoneResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<SessionDto, Guid>> SessionResponseDtos { get; set; }

        public ICollection<SyncMultiStatusResponseDto<FitTestResultDto, Guid>> FittestResponseDtos { get; set; }
    }
}
