/*
 * Holds a role code, a name and a module code.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UserRoleDto
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string ModuleCode { get; set; }
    }
}
