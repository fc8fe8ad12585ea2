/*
 * Declares an empty sealed class with no members at all.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class AttachmentStorageDto
    {
    }
}
