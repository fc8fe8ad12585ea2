/*
 * Registers an application by sending the registration data, together with the caller's token, as
 * a POST to ApplicationRegistry.
 */
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using System.Net.Http;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    public class AppService : ServiceBase, IAppService
    {
        public AppService(string baseUrl) : base(baseUrl)
        {
        }

        public async Task<bool> RegisterAsync(string token, RegisterAppDto requestData)
        {
            var path = "ApplicationRegistry";
            // The bool result is whatever SendRequestAsync reads from the response.
            return await this.SendRequestAsync<bool>(path, HttpMethod.Post, token, requestData);
        }
    }
}
