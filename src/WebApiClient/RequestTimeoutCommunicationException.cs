/*
 * Reports an HTTP 408 timeout, passing message and details by reference to the base.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class RequestTimeoutCommunicationException : CommunicationException
    {
        public RequestTimeoutCommunicationException(ref string message, ref string details) : base(408, ref message, ref details)
        {
        }
    }
}
