/*
 * Checks whether a remote service is reachable by sending a GET to its Heartbeat path through the
 * ServiceBase raw-response helper. Every outcome is turned into a ServiceStatusDto instead of
 * being thrown.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    public class AliveService : ServiceBase, IAlive
    {
        public AliveService(string baseUrl) : base(baseUrl)
        {
        }

        public AliveService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public async Task<ServiceStatusDto> IsAlive()
        {
            try
            {
                // Passes null for both the token and the body arguments.
                var response = await SendRequestAndGetRawResponseAsync("Heartbeat", HttpMethod.Get, null, null);

                // Only an exact 200 counts as alive; a 204 or 503, for example, is reported as not
                // alive, with the response body as Error.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return new ServiceStatusDto { IsAlive = true };
                }

                return new ServiceStatusDto
                {
                    IsAlive = false,
                    Error = await response.Content.ReadAsStringAsync()
                };
            }
            catch (Exception e)
            {
                return new ServiceStatusDto { IsAlive = false, Error = e.ToString() };
            }
        }
    }
}
