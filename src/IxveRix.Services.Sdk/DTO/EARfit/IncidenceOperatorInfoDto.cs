/*
 * Holds the contact details and free-text comment of the person who reports an incidence; every
 * field is an unchecked string.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class IncidenceOperatorInfoDto
    {
        public string Comment { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Organization { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }
    }
}
