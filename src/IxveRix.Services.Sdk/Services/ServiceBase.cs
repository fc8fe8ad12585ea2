using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Services
{
	/// <summary>
	/// Base class for service interfaces.
	/// </summary>
	public class ServiceBase
	{
		/// <summary>
		/// Every protected helper forwards to this one client. It is set once in a constructor and
		/// never replaced, so all requests from a service share its base address and debug flag.
		/// </summary>
		private readonly IWebApiClient _apiClient;

		/// <summary>
		/// Creates a new instance of the <see cref="ServiceBase" /> class, using the
		/// default web API client.
		/// </summary>
		/// <param name="baseUrl"></param>
		protected ServiceBase(string baseUrl)
		{
			// A service built from a URL gets its own client, so setting IsDebugLogEnabled on it
			// affects no other service.
			_apiClient = new WebApiClient(baseUrl);
		}


		/// <summary>
		/// Creates a new instance of the <see cref="ServiceBase" /> class, using the
		/// specified web API client.
		/// </summary>
		/// <param name="apiClient"></param>
		public ServiceBase(IWebApiClient apiClient)
		{
			// Rejecting null here makes a missing client fail at construction rather than at the
			// first request.
			_apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
		}


		/// <summary>
		/// Gets or sets the debug log enabled status for the web API client.
		/// </summary>
		public bool IsDebugLogEnabled
		{
			// Reads and writes go straight to the client. When several services share one injected
			// client, setting this on one changes it for all of them.
			get { return _apiClient.IsDebugLogEnabled; }
			set { _apiClient.IsDebugLogEnabled = value; }
		}


		#region Protected Methods

		/// <summary>
		/// Sends a request to the web API without the response data.
		/// </summary>
		/// <param name="requestUri">The relative URI.</param>
		/// <param name="httpMethod">The method.</param>
		/// <param name="token">The token.</param>
		/// <param name="content">The request data.</param>
		/// <returns></returns>
		protected Task SendRequestAsync(
			string requestUri,
			HttpMethod httpMethod,
			string token = null,
			object content = null)
		{
			// Token and content stay null unless given, and are passed on unchanged.
			return _apiClient.SendRawRequestAsync(requestUri, httpMethod, token, content);
		}


		/// <summary>
		/// Sends a request to the web API and returns the raw response.
		/// </summary>
		/// <param name="relativeUri">The relative URI.</param>
		/// <param name="method">The method.</param>
		/// <param name="token">The token.</param>
		/// <param name="requestData">The request data.</param>
		/// <returns></returns>
		protected Task<HttpResponseMessage> SendRequestAndGetRawResponseAsync(
			string relativeUri,
			HttpMethod method,
			string token = null,
			object requestData = null)
		{
			return _apiClient.SendRawRequestAndGetRawResponseAsync(relativeUri, method, token, requestData);
		}


		/// <summary>
		/// Sends a request to the web API with the response data.
		/// </summary>
		/// <typeparam name="TResponseData">The type of the data in the response</typeparam>
		/// <param name="requestUri">The relative URI.</param>
		/// <param name="httpMethod">The method.</param>
		/// <param name="token">The token.</param>
		/// <param name="content">The request data.</param>
		/// <returns></returns>
		protected Task<TResponseData> SendRequestAsync<TResponseData>(
			string requestUri,
			HttpMethod httpMethod,
			string token = null,
			object content = null)
		{
			return _apiClient.SendRawRequestAsync<TResponseData>(requestUri, httpMethod, token, content);
		}


		/// <summary>
		/// Sends a file to the server
		/// </summary>
		/// <typeparam name="TResponseData">The type of the data in the response</typeparam>
		/// <param name="relativeUri">The relative URI.</param>
		/// <param name="method">The method.</param>
		/// <param name="token">The token.</param>
		/// <param name="fileName">Name of the file to upload with the .</param>
		/// <param name="contentType">Type of the content being sent to the service.</param>
		/// <param name="fileStream">The file stream of the file to be uploaded.</param>
		/// <param name="contentDictionary">The content dictionary.</param>
		/// <returns></returns>
		protected Task<TResponseData> SendFileRequestAsync<TResponseData>(
			string relativeUri,
			HttpMethod method,
			string token,
			string fileName,
			string contentType,
			Stream fileStream,
			Dictionary<string, string> contentDictionary = null)
		{
			return _apiClient.SendFileRequestAsync<TResponseData>(relativeUri, method, token, fileName, contentType,
				fileStream, contentDictionary);
		}


		/// <summary>
		/// Gets an artifact content.
		/// </summary>
		/// <param name="relativeUri">The relative URI.</param>
		/// <param name="method">The method.</param>
		/// <param name="token">The token.</param>
		/// <returns></returns>
		protected Task<(byte[] content, string contentType)> GetArtifactContentAsync(
			string relativeUri,
			HttpMethod method,
			string token)
		{
			// The result pairs the raw bytes with the content type reported for them.
			return _apiClient.GetArtifactContentAsync(relativeUri, method, token);
		}

		#endregion
	}
}
