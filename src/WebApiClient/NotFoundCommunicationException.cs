/*
 * Reports an HTTP 404, handing message and details by reference to the base constructor.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class NotFoundCommunicationException : CommunicationException
    {
        public NotFoundCommunicationException(ref string message, ref string details) : base(404, ref message, ref details)
        {
        }
    }
}
