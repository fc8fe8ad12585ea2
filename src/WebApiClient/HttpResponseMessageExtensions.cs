/*
 * Turns a response into a typed CommunicationException, or null when its status is in the accepted
 * list, and the caller has to test for null. Error statuses are grouped into exception types, and
 * the response's reason phrase and body text become the message and details. Client errors go to
 * the bad-request type and server errors to the internal-server-error type, keeping the real code.
 * Statuses that are not mapped get the base exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Exceptions;

namespace IxveRix.Services.Sdk.Extensions
{
    public static class HttpResponseMessageExtensions
    {
        public static async Task<CommunicationException> ToCommunicationException(this HttpResponseMessage responseMessage)
        {
            // Informational, success and redirect codes all count as "no error", so a 301 or 304
            // also returns null.
            var successStatuses = new List<HttpStatusCode>
            {
                HttpStatusCode.Continue,
                HttpStatusCode.SwitchingProtocols,
                HttpStatusCode.OK,
                HttpStatusCode.Created,
                HttpStatusCode.Accepted,
                HttpStatusCode.NonAuthoritativeInformation,
                HttpStatusCode.NoContent,
                HttpStatusCode.ResetContent,
                HttpStatusCode.PartialContent,
                HttpStatusCode.MultipleChoices,
                HttpStatusCode.MovedPermanently,
                HttpStatusCode.Found,
                HttpStatusCode.SeeOther,
                HttpStatusCode.NotModified,
                HttpStatusCode.UseProxy,
                HttpStatusCode.Unused,
                HttpStatusCode.TemporaryRedirect
            };

            // Returns before the body is read, so successful responses keep their content unread.
            if (successStatuses.Contains(responseMessage.StatusCode))
            {
                return null;
            }

            string message = responseMessage.ReasonPhrase;
            // The whole body is read as text to become the exception's details.
            string details = await responseMessage.Content.ReadAsStringAsync();

            switch (responseMessage.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                    // The one-argument constructor fills in 400 itself.
                    return new BadRequestCommunicationException(ref message, ref details);

                // These client codes share the bad-request type but keep their own code; a 403
                // gives StatusCode 403.
                case HttpStatusCode.PaymentRequired:
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.MethodNotAllowed:
                case HttpStatusCode.NotAcceptable:
                case HttpStatusCode.ProxyAuthenticationRequired:
                case HttpStatusCode.Gone:
                case HttpStatusCode.LengthRequired:
                case HttpStatusCode.RequestEntityTooLarge:
                case HttpStatusCode.RequestUriTooLong:
                case HttpStatusCode.UnsupportedMediaType:
                case HttpStatusCode.RequestedRangeNotSatisfiable:
                case HttpStatusCode.ExpectationFailed:
                case HttpStatusCode.UpgradeRequired:
                    return new BadRequestCommunicationException((int)responseMessage.StatusCode, ref message, ref details);

                // Codes with their own types use constructors that supply the code themselves.
                case HttpStatusCode.Unauthorized:
                    return new UnauthorizedCommunicationException(ref message, ref details);

                case HttpStatusCode.NotFound:
                    return new NotFoundCommunicationException(ref message, ref details);

                case HttpStatusCode.RequestTimeout:
                    return new RequestTimeoutCommunicationException(ref message, ref details);

                case HttpStatusCode.Conflict:
                    return new ConflictCommunicationException(ref message, ref details);

                case HttpStatusCode.PreconditionFailed:
                    return new PreconditionFailedCommunicationException(ref message, ref details);

                case HttpStatusCode.InternalServerError:
                    return new InternalServerErrorCommunicationException(ref message, ref details);

                // Other server errors reuse the internal-server-error type with their real code; a
                // 503 gives StatusCode 503.
                case HttpStatusCode.NotImplemented:
                case HttpStatusCode.BadGateway:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.GatewayTimeout:
                case HttpStatusCode.HttpVersionNotSupported:
                    return new InternalServerErrorCommunicationException((int)responseMessage.StatusCode, ref message, ref details);
            }

            // Any error code not listed above, for example an unlisted 4xx, ends here as a plain
            // CommunicationException.
            return new CommunicationException((int)responseMessage.StatusCode, ref message, ref details);
        }
    }
}
