/*
 * Extends AuditableDto<Guid> with a company's numeric id, name and optional parent company Guid.
 */
using System;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class CompanyDto : AuditableDto<Guid>
    {
        public int CompanyId { get; set; }

        public Guid? ParentCompanyGuid { get; set; }

        public string Name { get; set; }
    }
}
