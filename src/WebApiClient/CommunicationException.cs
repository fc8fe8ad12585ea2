/*
 * Base HTTP failure exception that keeps the response status code and the response body details
 * next to the message.
 */
using System;

namespace IxveRix.Services.Sdk.Exceptions
{
    public class CommunicationException : Exception
    {
        public string MessageDetails { get; }

        public int StatusCode { get; }

        public CommunicationException(int statusCode, ref string message, ref string details) : base(message)
        {
            // Both values are copied into read-only properties.
            MessageDetails = details;
            StatusCode = statusCode;
        }
    }
}
