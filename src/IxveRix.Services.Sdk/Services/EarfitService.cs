/*
 * Wraps the EARfit REST endpoints for syncing workers and operators and for reading, creating,
 * updating and deleting fit tests and custom fit tests. Each method builds a relative path from
 * worker, test or company Guids, picks the HTTP verb, and hands path, token and optional body to
 * the inherited SendRequestAsync. Typed calls deserialize the reply into the given DTO or array,
 * and untyped calls read no reply. The class keeps no state of its own, so its methods can be
 * called in any order.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.Interfaces;
using IxveRix.Services.Sdk.DTO.Helix;

namespace IxveRix.Services.Sdk.Services
{
    public sealed class EarfitService : ServiceBase, IEarfitService
    {
        public EarfitService(string baseUrl) : base(baseUrl)
        {
        }

        public EarfitService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public async Task<WorkerInfoDto> UpdateWorkerInEARfitService(string token, WorkerInfoDto workerToUpdate)
        {
            // The path carries no id, so only the DTO in the body identifies which worker is
            // updated; the operator update below works the same way.
            var subUrl = $"employees";

            return await SendRequestAsync<WorkerInfoDto>(subUrl, HttpMethod.Put, token, workerToUpdate);
        }

        public async Task<UserDto> UpdateUserInEARfitService(string token, UserDto userToUpdate)
        {
            var subUrl = $"operators";

            return await SendRequestAsync<UserDto>(subUrl, HttpMethod.Put, token, userToUpdate);
        }

        #region Fit test

        public async Task<FitTestResultDto> GetWorkerFitTestAsync(string token, Guid workerId, Guid fitTestId)
        {
            var subUrl = $"employees/{workerId}/fit-tests/{fitTestId}";

            return await SendRequestAsync<FitTestResultDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// Custom fit tests sit under their own custom-fit-tests path, separate from standard fit
        /// tests, and use their own DTO type.
        /// </summary>
        public async Task<CustomFitTestResultDto> GetWorkerCustomFitTestAsync(string token, Guid workerId, Guid fitTestId)
        {
            var subUrl = $"employees/{workerId}/custom-fit-tests/{fitTestId}";

            return await SendRequestAsync<CustomFitTestResultDto>(subUrl, HttpMethod.Get, token);
        }

        public async Task<FitTestResultDto[]> GetWorkerFitTestListAsync(string token, Guid workerId)
        {
            var subUrl = $"employees/{workerId}/fit-tests";

            return await SendRequestAsync<FitTestResultDto[]>(subUrl, HttpMethod.Get, token);
        }


        public async Task<CustomFitTestResultDto[]> GetWorkerCustomFitTestListAsync(string token, Guid workerId)
        {
            var subUrl = $"employees/{workerId}/custom-fit-tests";

            return await SendRequestAsync<CustomFitTestResultDto[]>(subUrl, HttpMethod.Get, token);
        }

        public async Task UpdateFitTestAsync(string token, Guid workerId, FitTestResultDto fitTestDto)
        {
            // The test id comes from the DTO, so fitTestDto must be non-null and carry the id of
            // an existing test; a null DTO throws NullReferenceException before any request is
            // sent.
            var subUrl = $"employees/{workerId}/fit-tests/{fitTestDto.Id}";

            await SendRequestAsync(subUrl, HttpMethod.Put, token, fitTestDto);
        }


        public async Task<Guid> CreateCustomFitTestAsync(string token, Guid workerId, CustomFitTestResultDto fitTestDto)
        {
            var subUrl = $"employees/{workerId}/custom-fit-tests";

            // The endpoint takes and returns arrays, so the single test is wrapped in a
            // one-element array and the new id is read from the first returned entry.
            var customFitTests =
                await SendRequestAsync<CustomFitTestResultDto[]>(subUrl, HttpMethod.Post, token, new[] { fitTestDto });

            // An empty reply array throws IndexOutOfRangeException and a null reply throws
            // NullReferenceException; any entries after the first are ignored.
            return customFitTests[0].Id;
        }

        public async Task UpdateCustomFitTestAsync(string token, Guid workerId, CustomFitTestResultDto fitTestDto)
        {
            var subUrl = $"employees/{workerId}/custom-fit-tests/{fitTestDto.Id}";

            await SendRequestAsync(subUrl, HttpMethod.Put, token, fitTestDto);
        }

        public async Task DeleteCustomFitTestAsync(string token, Guid workerId, Guid fitTestId)
        {
            var subUrl = $"employees/{workerId}/custom-fit-tests/{fitTestId}";

            await SendRequestAsync(subUrl, HttpMethod.Delete, token);
        }

        public async Task UpdateCustomFitTestsProductsInfo(string token, ProductModelCastDto productModelCastDto)
        {
            // Unlike the other custom fit test routes, this path has no worker id; the whole
            // request is described by productModelCastDto.
            var subUrl = $"employees/custom-fit-tests/update-products-info";

            await SendRequestAsync(subUrl, HttpMethod.Put, token, productModelCastDto);
        }

        public async Task<WorkerFitTestInfoDto[]> GetFitTestsWorkerInfoForCompanyAsync(string token, Guid companyId)
        {
            // Company-wide summaries use the fittests and customfittests roots rather than the
            // employees routes, and both return WorkerFitTestInfoDto arrays.
            var subUrl = $"fittests/{companyId}";

            return await SendRequestAsync<WorkerFitTestInfoDto[]>(subUrl, HttpMethod.Get, token);
        }

        public async Task<WorkerFitTestInfoDto[]> GetCustomFitTestsWorkerInfoForCompanyAsync(string token, Guid companyId)
        {
            var subUrl = $"customfittests/{companyId}";

            return await SendRequestAsync<WorkerFitTestInfoDto[]>(subUrl, HttpMethod.Get, token);
        }
        #endregion
    }
}
