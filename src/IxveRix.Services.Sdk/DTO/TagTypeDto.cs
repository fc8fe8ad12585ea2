/*
 * Holds a tag type code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class TagTypeDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
