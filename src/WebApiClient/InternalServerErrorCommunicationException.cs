/*
 * Reports a server error: status 500 by default or any given status code, with message and details
 * passed by reference.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class InternalServerErrorCommunicationException : CommunicationException
    {
        public InternalServerErrorCommunicationException(ref string message, ref string details) : this(500, ref message, ref details)
        {
        }

        public InternalServerErrorCommunicationException(int statusCode, ref string message, ref string details) : base(statusCode, ref message, ref details)
        {
        }
    }
}
