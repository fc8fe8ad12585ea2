/*
 * Reports an HTTP 401, passing message and details by reference to the base constructor.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class UnauthorizedCommunicationException : CommunicationException
    {
        public UnauthorizedCommunicationException(ref string message, ref string details) : base(401, ref message, ref details)
        {
        }
    }
}
