/*
 * Client without retries that shares one process-wide HttpClient with no client timeout, and it
 * turns off the external timeout. Each instance sets a 60-second connection lease on the service
 * point for its base URI, so pooled connections there are recycled.
 */
using System;
using System.Net.Http;
using IxveRix.Services.Sdk.DTO;

namespace IxveRix.Services.Sdk
{
    public sealed class WebApiClient : BaseWebApiClient, IWebApiClient
    {
        private static readonly HttpClient HttpClient;

        protected override HttpClient Client => HttpClient;

        protected override Uri BaseUri { get; }

        protected override TimeSpan ExternalTimeout => System.Threading.Timeout.InfiniteTimeSpan;

        protected override bool UseExternalTimeout => false;


        static WebApiClient()
        {
            // The infinite timeout leaves cancellation entirely to the caller.
            HttpClient = new HttpClient
            {
                Timeout = System.Threading.Timeout.InfiniteTimeSpan
            };
        }

        public WebApiClient(string baseUrl)
        {
            BaseUri = new Uri(baseUrl, UriKind.RelativeOrAbsolute);
            
            // The lease applies to every client that uses the same service point.
            System.Net.ServicePointManager
                .FindServicePoint(BaseUri)
                .ConnectionLeaseTimeout = 60000; // 60 seconds
        }
    }
}
