/*
 * Asks the dosimetry service to import a measurement file by its URL and returns the parsed
 * result, using the request helper inherited from ServiceBase.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    public class DosimeterService : ServiceBase, IDosimeterService
    {
        public DosimeterService(string baseUrl) : base(baseUrl)
        {
        }

        public DosimeterService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public async Task<DosimetryResultDto> ImportMeasurementResultAsync(string token, string fileUrl)
        {
            // The URL is wrapped in a DTO so it travels in the POST body rather than in the path.
            var requestDto = new DosimetryResultUriDto {BlobUrl = fileUrl};

            return await SendRequestAsync<DosimetryResultDto>("import/importfile", HttpMethod.Post, token, requestDto);
        }


    }
}
