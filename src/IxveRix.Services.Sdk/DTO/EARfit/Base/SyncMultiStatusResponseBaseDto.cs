/*
 * Abstract outcome of syncing one record: its Id, a SyncStatusDto, the resulting Etag and an Error
 * string. TId is limited to value types.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Base
{
    public abstract class SyncMultiStatusResponseBaseDto<TId>
        where TId : struct
    {
        public TId Id { get; set; }

        public SyncStatusDto Status { get; set; }

        public string Etag { get; set; }

        public string Error { get; set; }
    }
}
