/*
 * Holds an integer attribute type id, a code and a name.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class AttributeTypeDto
    {
        public int AttributeTypeId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
