/*
 * Abstract root that holds a value-typed Id; when unset, the Id has TId's default value.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Base
{
    public abstract class BaseDto<TId>
        where TId : struct
    {
        public TId Id { get; set; }
    }
}
