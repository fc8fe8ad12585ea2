/*
 * Reports an HTTP 412 precondition failure, handing message and details by reference to the base
 * constructor.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class PreconditionFailedCommunicationException : CommunicationException
    {
        public PreconditionFailedCommunicationException(ref string message, ref string details) : base(412, ref message, ref details)
        {
        }
    }
}
