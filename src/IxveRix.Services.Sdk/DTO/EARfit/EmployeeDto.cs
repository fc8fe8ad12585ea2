/*
 * Adds nothing to AuditableDto<Guid>; all its members are inherited from there.
 */
using IxveRix.Services.Sdk.DTO.EARfit.Base;
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class EmployeeDto : AuditableDto<Guid>
    {
    }
}
