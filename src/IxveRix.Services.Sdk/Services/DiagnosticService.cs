/*
 * Sends diagnostic e-mail requests through the inherited ServiceBase request helper, which is
 * built from either a base URL or an injected IWebApiClient.
 */
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    public sealed class DiagnosticService : ServiceBase, IDiagnosticService
    {
        public DiagnosticService(string baseUrl) : base(baseUrl)
        {
        }

        public DiagnosticService(IWebApiClient apiClient) : base(apiClient)
        {
        }


        public Task SendEMailAsync(string token, EMailDto emailDto)
        {
            // The DTO goes as the POST body and no reply content is read.
            return SendRequestAsync("SendMailExtended", HttpMethod.Post, token, emailDto);
        }
        
    }
}
