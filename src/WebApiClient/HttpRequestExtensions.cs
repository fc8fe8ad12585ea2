/*
 * Stores and reads a per-request timeout in the request's Properties bag under one shared key, so
 * a handler further down the pipeline can read what the caller set.
 */
using System;
using System.Net.Http;

namespace IxveRix.Services.Sdk.Extensions
{
    public static class HttpRequestExtensions
    {
        public static void SetTimeout(this HttpRequestMessage request, TimeSpan? timeout)
        {
            if (request == null) 
                throw new ArgumentNullException(nameof(request));

            // A null timeout is stored as a null entry; GetTimeout then returns null, so the
            // handler's default applies.
            request.Properties[TimeoutPropertyKey] = timeout;
        }

        public static TimeSpan? GetTimeout(this HttpRequestMessage request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The type check also rejects a value of another type stored under the same key.
            if (request.Properties.TryGetValue(TimeoutPropertyKey, out object value) && value is TimeSpan timeout)
            {
                return timeout;
            }

            return null;
        }

        private static readonly string TimeoutPropertyKey = "RequestTimeout";
    }
}
