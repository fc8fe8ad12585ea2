/*
 * Carries a worker's optional Guid, company, identifier string and name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerDto
    {
        public Guid? WorkerGuid { get; set; }

        public Guid CompanyGuid { get; set; }

        public string Identifier { get; set; }

        public string Name { get; set; }
    }
}
