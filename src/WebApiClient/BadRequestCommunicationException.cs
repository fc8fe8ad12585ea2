/*
 * Exception type for HTTP client errors, which defaults its status code to 400 unless a specific
 * 4xx code is given.
 */
namespace IxveRix.Services.Sdk.Exceptions
{
    public sealed class BadRequestCommunicationException : CommunicationException
    {
        /// <summary>
        /// Used for a plain 400 response; other client codes use the second constructor.
        /// </summary>
        public BadRequestCommunicationException(ref string message, ref string details) : this(400, ref message, ref details) 
        {
        }

        public BadRequestCommunicationException(int statusCode, ref string message, ref string details) : base(statusCode, ref message, ref details)
        {
        }
}
}
