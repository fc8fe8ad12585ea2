/*
 * Holds a status code and a name, both strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EmploymentStatusDto
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
