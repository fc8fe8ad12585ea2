/*
 * A delegating handler that re-sends a request when it throws HttpRequestException or
 * TaskCanceledException, or when the filter flags its response. It waits 2, 4, 8 and so on seconds
 * between attempts. The response from a failed attempt is disposed before the wait. Once the
 * retries run out, the last response is returned or the last exception is rethrown.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;

namespace IxveRix.Services.Sdk
{
    public class HttpRetryMessageHandler : DelegatingHandler
    {
        private readonly int _retriesCount;
        private readonly Func<HttpResponseMessage, bool> _responseFilteringFunction;

        public static int DefaultRetriesCount => 3;

        public HttpRetryMessageHandler(int retryCount = 3, Func<HttpResponseMessage, bool> resultFilteringFunc = null)
        {
            // A negative count falls back to 3, while 0 disables retrying.
            _retriesCount = retryCount < 0 ? DefaultRetriesCount : retryCount;
            // By default, any non-success status code triggers a retry.
            _responseFilteringFunction = resultFilteringFunc ?? (x => !x.IsSuccessStatusCode);
        }

       
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            IAsyncPolicy<HttpResponseMessage> retryPolicy =
                Policy.Handle<HttpRequestException>()
                    .Or<TaskCanceledException>()
                    .OrResult<HttpResponseMessage>(_responseFilteringFunction)
                    .WaitAndRetryAsync(_retriesCount,
                        retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                        (outcome, waitDuration) => outcome.Result?.Dispose());

            return retryPolicy.ExecuteAsync(token => base.SendAsync(request, token), cancellationToken);
        }

    }
}
