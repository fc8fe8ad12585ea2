using System;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO.Helix;

namespace IxveRix.Services.Sdk.Interfaces
{
    // ReSharper disable once InconsistentNaming
    public interface IHelixService
    {
        Task<HelixWorkerCountDto> GetWorkerCountSummaryByCompanyIdAsync(string token, Guid companyId);

        /// <summary>
        /// Adds a worker
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerDto">The worker data transfer object.</param>
        /// <returns></returns>
        Task<Guid> CreateWorkerAsync(string token, WorkerInfoDto workerDto);

        /// <summary>
        /// Adds workers
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerDtos">The worker dtos.</param>
        /// <returns></returns>
        Task CreateWorkers(string token, WorkerInfoDto[] workerDtos);

        Task UpdateWorkersFromEARfit(string token, WorkerInfoDto[] workerDtos);

        Task<int> GetArchivedWorkersCountAsync(string token);

        Task<int> GetInProgramWorkersCountByDivisionIdAsync(string token, Guid divisionId);
    }
}
