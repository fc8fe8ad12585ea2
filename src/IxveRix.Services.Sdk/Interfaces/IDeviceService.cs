using IxveRix.Services.Sdk.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Like the company service, this contract derives from IAlive and ISelfDescribedService, and
    /// every call takes the session token first.
    /// </summary>
    public interface IDeviceService : IAlive, ISelfDescribedService
    {
        /// <summary>
        /// Retrieves the device information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="uuid">Device identifier.</param>
        Task<DeviceRecordViewDto> GetDeviceAsync(string token, string uuid);

        /// <summary>
        /// Devices are filtered by both company Guid and module code, while a single device is
        /// fetched by a string uuid, not a Guid.
        /// </summary>
        Task<IEnumerable<DeviceRecordViewDto>> GetDeviceListAsync(string token, Guid companyGuid, string moduleCode);
    }
}
