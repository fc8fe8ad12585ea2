/*
 * Delegating handler that cancels a request once its timeout elapses. The timeout comes from the
 * request property set through SetTimeout, or from DefaultTimeout when none is set. An infinite
 * timeout leaves only the caller's token in force.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Extensions;

namespace IxveRix.Services.Sdk
{
    public class HttpTimeoutHandler : DelegatingHandler
    {
        public TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(100);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var cts = GetCancellationTokenSource(request, cancellationToken))
            {
                // With no source, the caller's token is passed on unchanged; the using block
                // disposes the linked source once the inner handlers have finished.
                return await base.SendAsync(request, cts?.Token ?? cancellationToken);
            }
        }

        private CancellationTokenSource GetCancellationTokenSource(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            TimeSpan timeout = request.GetTimeout() ?? DefaultTimeout;

            // Returning null avoids creating a source that would never fire.
            if (timeout == Timeout.InfiniteTimeSpan)
            {
                return null;
            }

            // Linking keeps the caller's own cancellation working alongside the timeout.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(timeout);
            return cts;
        }
    }
}
