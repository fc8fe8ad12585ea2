/*
 * Client with retries that shares one static HttpClient built from a handler pipeline, and it
 * enables an external timeout that each instance sets. The timeout handler wraps the retry
 * handler, and the client's own timeout is turned off, so only the handler-level and external
 * timeouts apply.
 */
using System;
using System.Net;
using System.Net.Http;
using IxveRix.Services.Sdk.DTO;

namespace IxveRix.Services.Sdk
{
    public sealed class WebApiClientWithRetries : BaseWebApiClient, IWebApiClient
    {
        private static readonly HttpClient HttpClient;

        public static int DefaultRetriesCount => 3;

        public static int DefaultRequestTimeoutSeconds => 200;

        protected override HttpClient Client => HttpClient;
        protected override Uri BaseUri { get; }
        protected override TimeSpan ExternalTimeout { get; }
        protected override bool UseExternalTimeout => true;


        static WebApiClientWithRetries()
        {
            // The first handler is outermost, so its timeout covers all retry attempts together;
            // the retry predicate is true for failed statuses other than 401.
            HttpClient = HttpClientFactory.Create(new HttpTimeoutHandler(), new HttpRetryMessageHandler(DefaultRetriesCount, (x => !x.IsSuccessStatusCode && x.StatusCode != HttpStatusCode.Unauthorized )));
            // An infinite client timeout keeps HttpClient from cutting off requests before the
            // handler timeouts do.
            HttpClient.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
        }

        public WebApiClientWithRetries(string baseUrl) : this(baseUrl, DefaultRequestTimeoutSeconds)
        {
        
        }

        public WebApiClientWithRetries(string baseUrl, int timeoutSeconds)
        {
            // -1 means infinite; 0 or any other negative value falls back to 200 seconds, so -5
            // gives 200 s and 30 gives 30 s.
            ExternalTimeout = timeoutSeconds == -1
                ? System.Threading.Timeout.InfiniteTimeSpan
                : TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : DefaultRequestTimeoutSeconds);
            BaseUri = new Uri(baseUrl, UriKind.RelativeOrAbsolute);
            
            // Sets the same 60-second connection lease as the client without retries.
            System.Net.ServicePointManager
                .FindServicePoint(BaseUri)
                .ConnectionLeaseTimeout = 60000; // 60 seconds
        }
    }
}
