/*
 * Wraps a per-record sync outcome around the record itself.
 */
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    /// <summary>
    /// The constraint requires TContractDto to be an AuditableDto of the same TId, so ContractDto's
    /// Id has the same type as the outcome's Id.
    /// </summary>
    public sealed class SyncMultiStatusResponseDto<TContractDto, TId> : SyncMultiStatusResponseBaseDto<TId> where TId : struct where TContractDto : AuditableDto<TId>
    {
        public TContractDto ContractDto { get; set; }
    }
}
