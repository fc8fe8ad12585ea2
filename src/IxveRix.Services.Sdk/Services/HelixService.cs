/*
 * Calls the Helix service to count workers and to create or update them, singly or in batches.
 * Each method builds a relative path, chooses the verb and forwards token and optional body to the
 * inherited SendRequestAsync. Typed calls deserialize the reply as a Guid, an int or a count
 * summary.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO.Helix;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    public sealed class HelixService : ServiceBase, IHelixService
    {
        public HelixService(string baseUrl) : base(baseUrl)
        {
        }

        public HelixService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public Task<HelixWorkerCountDto> GetWorkerCountSummaryByCompanyIdAsync(string token, Guid companyId)
        {
            // Returns the helper's task directly instead of awaiting it, so no extra async state
            // machine is created.
            return SendRequestAsync<HelixWorkerCountDto>($"company/{companyId}/workersCount", HttpMethod.Get, token);
        }
        
        public async Task<Guid> CreateWorkerAsync(string token, WorkerInfoDto workerDto)
        {
            var subUrl = $"workers";

            // The reply body is read as the new worker's Guid.
            return await SendRequestAsync<Guid>(subUrl, HttpMethod.Post, token, workerDto);
        }

        public async Task CreateWorkers(string token, WorkerInfoDto[] workerDtos)
        {
            var subUrl = $"workers/batch";

            // The whole array goes in one request and no reply is read, so ids of the created
            // workers are not returned.
            await SendRequestAsync(subUrl, HttpMethod.Post, token, workerDtos);
        }

        public async Task UpdateWorkersFromEARfit(string token, WorkerInfoDto[] workerDtos)
        {
            var subUrl = $"workers/earfit";
            await SendRequestAsync(subUrl, HttpMethod.Put, token, workerDtos);
        }

        public Task<int> GetArchivedWorkersCountAsync(string token)
        {
            var subUrl = $"workers/archived/count";
            return SendRequestAsync<int>(subUrl, HttpMethod.Get, token);
        }

        public Task<int> GetInProgramWorkersCountByDivisionIdAsync(string token, Guid divisionId)
        {
            var subUrl = $"divisions/{divisionId}/workers/count/inProgram";
            return SendRequestAsync<int>(subUrl, HttpMethod.Get, token);
        }
    }
}
