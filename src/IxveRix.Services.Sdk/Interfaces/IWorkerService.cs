using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Contract for the worker service. Every call takes the caller's token as its first argument.
    /// Workers are addressed by Guid everywhere except GetConnectedWorkerByIdAsync, which takes an
    /// int. The second SearchWorkerListAsync overload makes both id lists optional, so
    /// SearchWorkerListAsync(token) binds to it with both lists null. A bare null as the second
    /// argument is ambiguous between WorkerSearchCriteriaDto and IEnumerable&lt;Guid&gt; and will
    /// not compile. Callers must cast it or use a named argument such as employeeIdList: ids.
    /// GetWorkerChangedList takes the last sync point as a long tick count rather than a DateTime.
    /// The token is the only parameter on GetWorkerFunctionTypeListAsync(token). The overload with
    /// companyId returns a different set depending on whether that company is native, as its own
    /// parameter note describes.
    /// </summary>
    public interface IWorkerService : IAlive, ISelfDescribedService
    {
        /// <summary>
        /// Gets the worker with the specified identifier.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerId">User identifier.</param>
        /// <returns></returns>
        Task<WorkerDto> GetWorkerAsync(string token, Guid workerId);

        /// <summary>
        /// Gets the list of all workers.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerDto>> GetWorkerListAsync(string token);

        /// <summary>
        /// Get worker list by company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companySiteId">The company site identifier.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerDto>> GetWorkerListByCompanyAsync(string token, Guid companySiteId);

        /// <summary>
        /// Creates the worker.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerDto">The worker data transfer object.</param>
        Task<Guid> CreateWorkerAsync(string token, WorkerDto workerDto);

        /// <summary>
        /// Updates the worker.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerDto">The worker data transfer object.</param>
        Task UpdateWorkerAsync(string token, WorkerDto workerDto);

        /// <summary>
        /// Updates list of workers.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerDtoList">Worker data transfer object list.</param>
        Task PatchWorkerListAsync(string token, IReadOnlyCollection<WorkerDto> workerDtoList);

        /// <summary>
        /// Searches the worker list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="searchCriteriaDto">The worker search criteria DTO.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerDto>> SearchWorkerListAsync(string token, WorkerSearchCriteriaDto searchCriteriaDto);

        /// <summary>
        /// Searches the worker list.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="employeeIdList">The worker's employee ids</param>
        Task<IReadOnlyCollection<WorkerDto>> SearchWorkerListAsync(string token, IEnumerable<Guid> workerIdList = null, IEnumerable<string> employeeIdList = null);

        /// <summary>
        /// Gets the worker list for one company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companyGuid">The company unique identifier.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerDto>> GetWorkerListForCompanyAsync(string token, Guid companyGuid);

        /// <summary>
        /// Deletes the worker with the specified identifier.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerId">The worker identifier.</param>
        Task DeleteWorkerAsync(string token, Guid workerId);

        /// <summary>
        /// Deletes a list of workers.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerIdList">List of worker's identifier.</param>
        /// <returns></returns>
        Task DeleteWorkerListAsync(string token, IReadOnlyCollection<Guid> workerIdList);

        /// <summary>
        /// Get employment status list.
        /// </summary>
        /// <param name="token"></param>
        Task<IReadOnlyCollection<EmploymentStatusDto>> GetEmploymentStatusListAsync(string token);

        /// <summary>
        /// Gets the worker functions belonging to a function type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionTypeGuid">The unique id of the function type.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerFunctionDto>> GetWorkerFunctionsForTypeAsync(string token, Guid workerFunctionTypeGuid);

        /// <summary>
        /// Adds the function of a type to the worker with the worker's guid as the authority.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionDto">The worker function dto.</param>
        /// <returns></returns>
        Task<int> AddWorkerFunctionAsync(string token, WorkerFunctionDto workerFunctionDto);

        /// <summary>
        /// Replaces the worker functions belonging to a function type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionUpdateDto">The worker function update dto.</param>
        /// <returns></returns>
        Task<bool> UpdateWorkerFunctionsForTypeAsync(string token, WorkerFunctionUpdateDto workerFunctionUpdateDto);

        /// <summary>
        /// Removes one worker function by its int id, the value AddWorkerFunctionAsync returns.
        /// Worker functions are keyed by int, while function types are keyed by Guid, so the two
        /// ids are not interchangeable. The outcome comes back as a bool, so callers must check it.
        /// </summary>
        Task<bool> DeleteWorkerFunctionAsync(string token, int workerFunctionId);

        /// <summary>
        /// Gets all function types that have been defined by PELDERIO and any defined by this client.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerFunctionTypeDto>> GetWorkerFunctionTypeListAsync(string token);

        /// <summary>
        /// Gets all function types that have been defined by PELDERIO and any defined by this client.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companyId">BEWARE: Native or non-native:
        /// - If it's a native company (including Global System Admin), only gives back "default" worker roles as well to need companyId;
        /// - If not a native company (as other users), addiiotnally gives back their company roles.
        /// </param>
        /// <returns></returns>
        Task<IReadOnlyCollection<WorkerFunctionTypeDto>> GetWorkerFunctionTypeListAsync(string token, Guid companyId);

        /// <summary>
        /// Gets info about a function type with its id.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionTypeGuid">The unique id of the function type.</param>
        /// <returns></returns>
        Task<WorkerFunctionTypeDto> GetWorkerFunctionTypeAsync(string token, Guid workerFunctionTypeGuid);

        /// <summary>
        /// Creates a worker function type for the user's own company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionTypeDto">The worker function type dto.</param>
        /// <returns></returns>
        Task<Guid> CreateWorkerFunctionTypeAsync(string token, WorkerFunctionTypeDto workerFunctionTypeDto);

        /// <summary>
        /// Updates a function type that was created by the user's company.  This cannot update a PELDERIO defined function type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionTypeDto">The worker function type dto.</param>
        /// <returns></returns>
        Task<bool> UpdateWorkerFunctionTypeAsync(string token, WorkerFunctionTypeDto workerFunctionTypeDto);

        /// <summary>
        /// Deletes a worker function type that is not in use.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="workerFunctionTypeGuid">The unique id of the function type.</param>
        /// <returns></returns>
        Task<bool> DeleteWorkerFunctionTypeAsync(string token, Guid workerFunctionTypeGuid);
        
        
        #region datasync
        
        /// <summary>
        /// Gets the list of worker changes (removed and updated) since the provided date.
        /// </summary>
        Task<WorkerChangedListDto> GetWorkerChangedList(string token, long lastSyncDateTicks);
        
        #endregion

        #region Connected Service calls

        /// <summary>
        /// Get connected workers of the specified company.
        /// </summary>
        Task<IEnumerable<ConnectedWorkerDto>> GetConnectedWorkerListForCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Gets the worker with the specified identifier.
        /// </summary>
        Task<ConnectedWorkerDto> GetConnectedWorkerAsync(string token, Guid workerId);

        /// <summary>
        /// Gets the connected worker with specified employee identifier.
        /// </summary>
        Task<ConnectedWorkerDto> GetConnectedWorkerByIdAsync(string token, int workerId);

        /// <summary>
        /// Updates the worker connection.
        /// </summary>
        Task<bool> UpdateWorkerConnectionAsync(string token, Guid workerId, FusionConnectDataDto fusionConnectData);

        /// <summary>
        /// Updates the worker equipment in custody by updating the assigned equipment list.
        /// </summary>
        Task<bool> UpdateWorkerEquipmentInCustodyAsync(string token, Guid workerId, IEnumerable<CustodyEquipmentDto> custodyEquipment);

        /// <summary>
        /// Updates custody for many entries in one call. Unlike
        /// UpdateWorkerEquipmentInCustodyAsync, no worker id is passed here, so whatever ties an
        /// entry to its worker must travel inside each WorkerEquipmentCustodyDto. It also takes a
        /// concrete List rather than an IEnumerable.
        /// </summary>
        Task<bool> UpdateEquipmentCustodyListAsync(string token, List<WorkerEquipmentCustodyDto> custodyEquipmentList);

        #endregion
    }
}
