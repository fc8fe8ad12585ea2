/*
 * Checks the ToCommunicationException extension directly on hand-built HttpResponseMessage
 * objects, with no back end involved. Each failed status maps to a typed exception that keeps the
 * status code and the response body, and a success maps to null.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Extensions;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // N1: a failed response becomes the CommunicationException named for its status.
    public class ErrorMappingTests
    {
        /// <summary>
        /// 403 shares the BadRequest type and 503 the InternalServerError type. 418, which has no
        /// type of its own here, falls back to the base CommunicationException.
        /// </summary>
        [Theory]
        [InlineData(400, typeof(BadRequestCommunicationException))]
        [InlineData(403, typeof(BadRequestCommunicationException))]
        [InlineData(401, typeof(UnauthorizedCommunicationException))]
        [InlineData(404, typeof(NotFoundCommunicationException))]
        [InlineData(408, typeof(RequestTimeoutCommunicationException))]
        [InlineData(409, typeof(ConflictCommunicationException))]
        [InlineData(412, typeof(PreconditionFailedCommunicationException))]
        [InlineData(500, typeof(InternalServerErrorCommunicationException))]
        [InlineData(503, typeof(InternalServerErrorCommunicationException))]
        [InlineData(418, typeof(CommunicationException))]
        public async Task FailedStatusBecomesItsException(int status, Type expected)
        {
            var response = new HttpResponseMessage((HttpStatusCode)status) { Content = new StringContent("body " + status) };

            CommunicationException exception = await response.ToCommunicationException();

            Assert.IsType(expected, exception);
            Assert.Equal(status, exception.StatusCode);
            // The body text is carried through as MessageDetails; for example, status 404 gives
            // "body 404".
            Assert.Equal("body " + status, exception.MessageDetails);
        }

        [Fact]
        public async Task SuccessStatusBecomesNone()
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{}") };

            // A 200 response yields no exception at all.
            Assert.Null(await response.ToCommunicationException());
        }
    }
}
