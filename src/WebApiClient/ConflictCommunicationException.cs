/*
 * Reports an HTTP 409 conflict, handing message and details by reference to the base constructor.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class ConflictCommunicationException : CommunicationException
    {
        public ConflictCommunicationException(ref string message, ref string details) : base(409, ref message, ref details)
        {
        }
    }
}
