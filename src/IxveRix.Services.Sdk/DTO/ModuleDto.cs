/*
 * Holds a module code and a name, both strings; no logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ModuleDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
