/*
 * Wraps an HttpClient supplied by a subclass so callers can send JSON or multipart requests to
 * paths relative to a base address. Each public entry point first builds the request body, then
 * passes it to SendRequestAsync. That method composes the URL, sets the Accept, bearer-token and
 * optional timeout settings, and sends the request. Most entry points then pass the response to
 * InterpretResponseMessageAsync, which turns an error response into a thrown
 * CommunicationException. The typed variants deserialize the body with Newtonsoft.Json. The
 * subclass's four abstract members are read on every request, so they can change between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IxveRix.Services.Sdk
{
    public abstract class BaseWebApiClient
    {
        protected abstract HttpClient Client { get; }
        protected abstract Uri BaseUri { get; }
        /// <summary>
        /// Applied to a request only while UseExternalTimeout is true; otherwise the client's own
        /// timeout setting governs.
        /// </summary>
        protected abstract TimeSpan ExternalTimeout { get; }
        protected abstract bool UseExternalTimeout { get; }

        public bool IsDebugLogEnabled { get; set; } = false;

        /// <summary>
        /// Sends the request and ignores the response body. It throws if the response is an error,
        /// and the response is disposed when the method returns.
        /// </summary>
        public async Task SendRawRequestAsync(string relativeUri, HttpMethod method, string token, object requestData = null)
        {
            // A null requestData sends a request with no body, for example a plain DELETE.
            HttpContent requestContent = requestData == null ? null : GetRawRequestContent(requestData);
            using HttpResponseMessage responseMessage = await SendRequestAsync(relativeUri, method, token, requestContent);
            await InterpretResponseMessageAsync(responseMessage);
        }

        /// <summary>
        /// This variant does not check the status code. The caller receives the undisposed response
        /// and must check it and dispose it.
        /// </summary>
        public Task<HttpResponseMessage> SendRawRequestAndGetRawResponseAsync(string relativeUri, HttpMethod method, string token = null, object requestData = null)
        {
            HttpContent requestContent = requestData == null ? null : GetRawRequestContent(requestData);
            return SendRequestAsync(relativeUri, method, token, requestContent);
        }

        public Task<TResponseData> SendRawRequestAsync<TResponseData>(string relativeUri, HttpMethod method, string token, object requestData = null)
        {
            HttpContent requestContent = requestData == null ? null : GetRawRequestContent(requestData);
            return SendRequestAndGetAsync<TResponseData>(relativeUri, method, token, requestContent);
        }

        /// <summary>
        /// The file, its name and any extra fields go out as multipart form data, and the JSON
        /// response is deserialized into TResponseData.
        /// </summary>
        public Task<TResponseData> SendFileRequestAsync<TResponseData>(string relativeUri, HttpMethod method, string token, string fileName, string contentType, Stream fileStream, Dictionary<string, string> contentDictionary = null)
        {
            HttpContent requestContent = GetMultipartRequestContent(fileName, contentType, fileStream, contentDictionary);
            return SendRequestAndGetAsync<TResponseData>(relativeUri, method, token, requestContent);
        }

        /// <summary>
        /// Reads the whole body into memory. The second value is null when the response carries no
        /// Content-Type header.
        /// </summary>
        public async Task<(byte[] Content, string ContentTypeString)> GetArtifactContentAsync(string relativeUri, HttpMethod method, string token)
        {
            using HttpResponseMessage responseMessage = await SendRequestAsync(relativeUri, method, token, null);
            await InterpretResponseMessageAsync(responseMessage);
            byte[] responseContent = await responseMessage.Content.ReadAsByteArrayAsync();
            MediaTypeHeaderValue contentType = responseMessage.Content.Headers.ContentType;
            return (responseContent, contentType?.ToString());
        }

        /// <summary>
        /// Returns an indented copy of the JSON text, or null when the text is blank or cannot be
        /// parsed. Any parse error is swallowed. For example, {"a":1} becomes a three-line block.
        /// </summary>
        private string TryFormatJsonText(string unformattedJsonText)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(unformattedJsonText))
                {
                    return null;
                }

                object parsedJson = JsonConvert.DeserializeObject(unformattedJsonText);
                return JsonConvert.SerializeObject(parsedJson, Formatting.Indented);
            }
            catch
            {
                // ignored
            }

            return null;

        }

        /// <summary>
        /// A null result from ToCommunicationException counts as success, and the same response is
        /// handed back unchanged.
        /// </summary>
        protected async Task<HttpResponseMessage> InterpretResponseMessageAsync(HttpResponseMessage responseMessage)
        {
            Exceptions.CommunicationException resultException = await responseMessage.ToCommunicationException();

            if (resultException != null)
            {
                throw resultException;
            }

            return responseMessage;
        }

        private async Task<TResponseData> SendRequestAndGetAsync<TResponseData>(string relativeUri, HttpMethod method, string token, HttpContent content)
        {
            using HttpResponseMessage responseMessage = await SendRequestAsync(relativeUri, method, token, content).ConfigureAwait(continueOnCapturedContext: false);
            await InterpretResponseMessageAsync(responseMessage);

            // The body is deserialized straight from the stream, so the JSON is never held as one
            // string.
            Stream responseStream = await responseMessage.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false);
            try
            {
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);
                return JsonSerializer.CreateDefault().Deserialize<TResponseData>(reader);
            }
            finally
            {
                // The finally block disposes the stream even when deserialization throws.
                responseStream?.Dispose();
            }
        }

        private async Task<HttpResponseMessage> SendRequestAsync(string relativeUri, HttpMethod method, string token, HttpContent content)
        {
            string formattedText = null;

            if (IsDebugLogEnabled)
            {
                if (content == null || content.GetType() == typeof(MultipartFormDataContent))
                {
                    formattedText = null;
                }
                else
                {
                    string unformattedText = await content.ReadAsStringAsync();
                    formattedText = TryFormatJsonText(unformattedText);
                }
            }

            // relativeUri must be a relative reference, or the Uri constructor throws. Combining
            // follows the standard Uri rules. A base path of /api/ plus items/5 gives
            // /api/items/5, but a base path of /api without the trailing slash gives /items/5.
            Uri requestUri = new Uri(relativeUri, UriKind.Relative);
            Uri url = new Uri(BaseUri, requestUri);
            HttpRequestMessage requestMessage = new HttpRequestMessage(method, url);
            // Accept is cleared first, so a default header on the client cannot add other media
            // types.
            requestMessage.Headers.Accept.Clear();
            requestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // A null or blank token sends the request without an Authorization header.
            if (!string.IsNullOrWhiteSpace(token))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            requestMessage.Content = content;

            if (UseExternalTimeout)
            {
                requestMessage.SetTimeout(ExternalTimeout);
            }

            // This setting is per endpoint, so it affects every request to this host, not just
            // this one. Pooled connections are closed after the lease expires and reopened on the
            // next request.
            ServicePointManager
                .FindServicePoint(url)
                .ConnectionLeaseTimeout = 60000; // 60 seconds

            // SendAsync does not throw on error status codes; status handling is left to the
            // callers.
            HttpResponseMessage responseMessage = await Client.SendAsync(requestMessage).ConfigureAwait(continueOnCapturedContext: false);

            if (IsDebugLogEnabled)
            {
                if (responseMessage?.Content == null)
                {
                    formattedText = null;
                }
                else
                {
                    string unformattedText = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    formattedText = TryFormatJsonText(unformattedText);
                }
            }

            return responseMessage;
        }

        /// <summary>
        /// The default StringContent type is replaced by application/json with no charset
        /// parameter.
        /// </summary>
        private HttpContent GetRawRequestContent(object requestData)
        {
            return new StringContent(JsonConvert.SerializeObject(requestData))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };
        }

        /// <summary>
        /// The form carries a "filename" text part, then the file part using the file name as both
        /// field name and file name, then one text part per dictionary entry. A blank contentType
        /// leaves the file part without an explicit type.
        /// </summary>
        private HttpContent GetMultipartRequestContent(string fileName, string contentType, Stream fileContent, Dictionary<string, string> contentDictionary)
        {
            var fileStreamContent = new StreamContent(fileContent);

            if (!string.IsNullOrWhiteSpace(contentType))
            {
                fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            }

            var multipartContent = new MultipartFormDataContent
            {
                { new StringContent(fileName), "filename" },
                { fileStreamContent, fileName, fileName }
            };

            if (contentDictionary != null)
            {
                foreach (var keyValuePair in contentDictionary)
                {
                    multipartContent.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                }
            }

            return multipartContent;
        }

    }
}
