/*
 * Holds one upload batch: the sending ApplicationId and arrays of companies, employees, operators,
 * fit tests, sessions, speakers and microphones. Every array is null unless set.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class SyncRequestDto
    {
        public Guid ApplicationId { get; set; }

        public CompanyDto[] Companies { get; set; }

        public EmployeeDto[] Employees { get; set; }

        public OperatorDto[] Operators { get; set; }

        public FitTestResultDto[] FitTests { get; set; }

        public SessionDto[] Sessions { get; set; }

        public SpeakerDto[] Speakers { get; set; }

        public MicrophoneDto[] Microphones { get; set; }
    }
}
