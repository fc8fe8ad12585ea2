using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk
{
    /// <summary>
    /// Every request method takes its token per call, so no session state is held for it here.
    /// </summary>
    public interface IWebApiClient
    {
        /// <summary>
        /// Settable at any time, and it applies to every call made through the instance.
        /// </summary>
        bool IsDebugLogEnabled { get; set; }

        /// <summary>
        /// use this for HttpMethod.Post and HttpMethod.Put where an object is passed
        /// </summary>
        /// <param name="relativeUri">I.E. /users/10</param>
        /// <param name="method">I.E. HttpMethod.Put</param>
        /// <param name="requestData">I.E. UserDto</param>
        Task SendRawRequestAsync(string relativeUri, HttpMethod method, string token, object requestData = null);

        /// <summary>
        /// Unlike SendRawRequestAsync, this hands the HttpResponseMessage back as is. The caller
        /// owns it and should dispose it.
        /// </summary>
        Task<HttpResponseMessage> SendRawRequestAndGetRawResponseAsync(string relativeUri, HttpMethod method, string token, object requestData = null);

        /// <summary>
        /// use this for HttpMethod.Post and HttpMethod.Put where an object is passed
        /// </summary>
        /// <param name="relativeUri">I.E. /users/10</param>
        /// <param name="method">I.E. HttpMethod.Put</param>
        /// <param name="requestData">I.E. UserDto</param>
        Task<TResponseData> SendRawRequestAsync<TResponseData>(string relativeUri, HttpMethod method, string token, object requestData = null);

        /// <summary>
        /// use this to pass a file in a post or put
        /// </summary>
        Task<TResponseData> SendFileRequestAsync<TResponseData>(string relativeUri, HttpMethod method, string token, string fileName, string contentType, System.IO.Stream fileStream, Dictionary<string, string> contentDictionary = null);

        /// <summary>
        /// use this with gets where a binary file is returned
        /// </summary>
        Task<(byte[] Content, string ContentTypeString)> GetArtifactContentAsync(string relativeUri, HttpMethod method, string token);
    }

}
