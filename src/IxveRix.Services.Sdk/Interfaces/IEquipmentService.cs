using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;

namespace IxveRix.Services.Sdk.Interfaces
{
    public interface IEquipmentService : IAlive, ISelfDescribedService
    {
        Task<Guid> CreateEquipmentAsync(string token, EquipmentDto equipmentDto);

        Task<bool> UpdateEquipmentAsync(string token, EquipmentDto equipmentDto);

        Task<bool> DeleteEquipmentAsync(string token, Guid equipmentId);

        Task<EquipmentDto> GetEquipmentAsync(string token, Guid equipmentId);

        Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListAsync(string token);
        
        /// <summary>
        /// Get list of equipment with all property from service
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListFullAsync(string token);
        Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListFullAsync(string token, Guid companyGuid);

        /// <summary>
        /// get productList/Equipment/scant/2 --Returns equipment with no tag property or claimed by user.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListScantAsync(string token);

        /// <summary>
        /// Gets the equipment by model id.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="productModelId">The product model identifier.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentForModelAsync(string token, Guid productModelId);

        Task<bool> UpdateEquipmentListAsync(string token, IEnumerable<EquipmentDto> equipmentDtoList);

        Task<IReadOnlyCollection<EquipmentStatusDto>> GetEquipmentStatusListAsync(string token);

        Task<bool> UpdateEquipmentStatusAsync(string token, EquipmentStatusUpdateDto equipmentStatusUpdateDto);

        Task<IReadOnlyCollection<EquipmentTagDto>> GetEquipmentTagListAsync(string token);

        Task<IReadOnlyCollection<EquipmentTagDto>> GetEquipmentTagListAsync(string token, Guid equipmentGuid);

        Task<EquipmentTagDto> GetEquipmentTagAsync(string token, Guid equipmentTagGuid);

        Task<Guid> CreateEquipmentTagAsync(string token, EquipmentTagDto equipmentTagDto);

        Task<bool> UpdateEquipmentTagAsync(string token, EquipmentTagDto equipmentTagDto);

        Task<bool> DeleteEquipmentTagAsync(string token, Guid elementId);

        Task<IReadOnlyCollection<EquipmentTagDto>> SearchClaimTagAsync(string token, string tagId);
        
        #region datasync
        
        /// <summary>
        /// Gets the list of equipment changes (removed and updated) since the provided date.
        /// </summary>
        Task<EquipmentChangedListDto> GetEquipmentChangedList(string token, long lastSyncDateTicks);
        
        #endregion
        
        #region Connected Service calls

        /// <summary>
        /// Returns all connected devices for the specified company.
        /// </summary>
        Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedEquipmentListForCompanyAsync(string token, Guid companyGuid);

        /// <summary>
        /// Returns all connected hub devices.
        /// </summary>
        Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedHubListAsync(string token);

        /// <summary>
        /// Gets the connected equipment list for custody in a worker.
        /// </summary>
        Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedEquipmentListForCustodyWorkerAsync(string token, Guid workerGuid);

        /// <summary>
        /// Gets the connected equipment.
        /// </summary>
        Task<ConnectedEquipmentDto> GetConnectedEquipmentAsync(string token, Guid productGuid);

        /// <summary>
        /// Gets the connected equipment with the specified rfid.
        /// </summary>
        Task<ConnectedEquipmentDto> GetConnectedEquipmentByRfidAsync(string token, string rfId, Guid companyGuid);

        /// <summary>
        /// Updates the equipment connection.
        /// </summary>
        Task<bool> UpdateEquipmentConnectionAsync(string token, Guid productGuid, FusionConnectDataDto fusionConnectData);

        /// <summary>
        /// Updates the equipment in custody of worker by adding or removing connected equipments.
        /// </summary> 
        Task<bool> UpdateEquipmentCustodyAsync(string token, Guid productGuid, CustodyWorkerDto connectedWorker);

        Task<bool> UpdateEquipmentCustodyListAsync(string token, List<EquipmentCustodyDto> list);

        #endregion

        #region Filter Connected Service calls

        Task<IEnumerable<ConnectedFilterDto>> GetConnectedFilterListAsync(string token);

        Task<ConnectedFilterDto> GetConnectedFilterAsync(string token, Guid productGuid);

        Task<bool> UpdateFilterConnectionAsync(string token, Guid productGuid, FilterUsageDto filterUsageData);

        Task<ConnectedFilterDto> GetConnectedFilterByRfidAsync(string token, string rfid, Guid companyGuid);

        #endregion
    }
}
