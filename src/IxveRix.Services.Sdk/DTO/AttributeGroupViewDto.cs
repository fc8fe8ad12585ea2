/*
 * Holds only a name string; no other data or logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AttributeGroupViewDto
    {
        public string Name { get; set; }
    }
}
