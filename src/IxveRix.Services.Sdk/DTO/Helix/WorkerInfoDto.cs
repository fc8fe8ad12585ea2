/*
 * Holds worker, company and division ids, archived and in-program flags, and a name; the flags
 * default to false.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.Helix
{
    public sealed class WorkerInfoDto
    {
        public Guid WorkerGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public Guid DivisionGuid { get; set; }

        public bool IsArchived { get; set; }

        public bool IsInProgram { get; set; }

        public string Name { get; set; }
    }
}
