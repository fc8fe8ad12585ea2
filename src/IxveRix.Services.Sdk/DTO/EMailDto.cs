/*
 * Holds a recipient, a subject and a body, all strings.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class EMailDto
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
