using System;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.DTO.Helix;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Every member takes the session token first. Fit tests come in two kinds, standard and
    /// custom. Each kind has a single fetch, a per-worker list, an update and a company-wide info
    /// call. Only custom fit tests can be created here, which returns the new Guid, and deleted.
    /// The worker and user updates return a DTO, but the fit test updates return no value.
    /// UpdateCustomFitTestsProductsInfo is keyed by neither a worker nor a fit test, only by the
    /// product model cast.
    /// </summary>
    public interface IEarfitService
    {
        /// <summary>
        /// Updates the information of a worker in earfit service.
        /// </summary>
        /// <param name="token">Token.</param>
        /// <param name="workerToUpdate">Worker to update information.</param>
        Task<WorkerInfoDto> UpdateWorkerInEARfitService(string token, WorkerInfoDto workerToUpdate);

        /// <summary>
        /// Update the user information in earfit service.
        /// </summary>
        /// <param name="token">Session init token.</param>
        /// <param name="userToUpdate">User to update.</param>
        Task<UserDto> UpdateUserInEARfitService(string token, UserDto userToUpdate);

        /// <summary>
        /// Retrieves a registered EARfit fit test.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="workerId">Worker unique identifier.</param>
        /// <param name="fitTestId">Fit Test unique identifier.</param>
        Task<FitTestResultDto> GetWorkerFitTestAsync(string token, Guid workerId, Guid fitTestId);

        /// <summary>
        /// Retrieves a registered custom fit test.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="workerId">Worker unique identifier.</param>
        /// <param name="fitTestId">Fit Test unique identifier.</param>
        Task<CustomFitTestResultDto> GetWorkerCustomFitTestAsync(string token, Guid workerId, Guid fitTestId);

        /// <summary>
        /// Retrieves a list with the currently registered fit test for an specific worker.
        /// </summary>
        /// <param name="token">Token Needed for authentication in WebServices.</param>
        /// <param name="workerId">Worker id to filter in GET fit test operations.</param>
        Task<FitTestResultDto[]> GetWorkerFitTestListAsync(string token, Guid workerId);

        /// <summary>
        /// Retrieves a list with the currently registered fit test for an specific worker.
        /// </summary>
        /// <param name="token">Token Needed for authentication in WebServices.</param>
        /// <param name="workerId">Worker id to filter in GET fit test operations.</param>
        Task<CustomFitTestResultDto[]> GetWorkerCustomFitTestListAsync(string token, Guid workerId);

        /// <summary>
        /// Updates the fit test information.
        /// </summary>
        /// <param name="token">Token.</param>
        /// <param name="workerId">Worker Guid.</param>
        /// <param name="fitTestDto">FitTestDto to update.</param>
        Task UpdateFitTestAsync(string token, Guid workerId, FitTestResultDto fitTestDto);

        /// <summary>
        /// Create a new custom fit test for a worker.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="workerId">Worker unique identifier</param>
        /// <param name="fitTestDto">Fit test data.</param>
        Task<Guid> CreateCustomFitTestAsync(string token, Guid workerId, CustomFitTestResultDto fitTestDto);

        /// <summary>
        /// Updates the custom fit test information.
        /// </summary>
        /// <param name="token">Token Needed for authentication in WebServices.</param>
        /// <param name="workerId">Worker unique identifier.</param>
        /// <param name="fitTestDto">FitTestDto to update.</param>
        Task UpdateCustomFitTestAsync(string token, Guid workerId, CustomFitTestResultDto fitTestDto);

        /// <summary>
        /// Delete custom fit test from backend.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="workerId">Worker unique identifier.</param>
        /// <param name="fitTestId">Fit test unique identifier.</param>
        Task DeleteCustomFitTestAsync(string token, Guid workerId,Guid fitTestId);

        /// <summary>
        /// Update On backend the product model.
        /// </summary>
        Task UpdateCustomFitTestsProductsInfo(string token, ProductModelCastDto productModelCastDto);

        /// <summary>
        /// Retrieves a list with the currently registered fit test info for the specified company.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="companyId">Company unique identifier.</param>
        Task<WorkerFitTestInfoDto[]> GetFitTestsWorkerInfoForCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves a list with the currently registered custom fit test info for the specified company.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="companyId">Company unique identifier.</param>
        Task<WorkerFitTestInfoDto[]> GetCustomFitTestsWorkerInfoForCompanyAsync(string token, Guid companyId);
    }
}
