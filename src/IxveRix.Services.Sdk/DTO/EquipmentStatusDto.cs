/*
 * Holds an equipment status code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EquipmentStatusDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
