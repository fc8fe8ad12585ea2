using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Interfaces;
using System.Collections.Generic;

namespace IxveRix.Services.Sdk.Services
{
    /// <summary>
    /// Both constructors only forward to AliveService, so URL and client setup live in the base
    /// class.
    /// </summary>
    public sealed class DeviceService : AliveService, IDeviceService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceService"/> class.
        /// </summary>
        /// <param name="baseUrl">Device Services base URL</param>
        public DeviceService(string baseUrl)
            : base(baseUrl)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceService"/> class.
        /// </summary>
        /// <param name="apiClient"></param>
        public DeviceService(IWebApiClient apiClient)
            : base(apiClient)
        {
        }

        /// <inheritdoc cref="ISelfDescribedService.GetDescriptionAsync"/>
        public Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
        {
            // A GET with no body, so null is passed as the payload.
            return SendRequestAsync<ServiceDescriptionDto>("whoami", HttpMethod.Get, token, null);
        }

        /// <inheritdoc cref="IDeviceService.GetDeviceAsync"/>
        public Task<DeviceRecordViewDto> GetDeviceAsync(string token, string uuid)
        {
            var url = $"managed/device/{uuid}";
            return SendRequestAsync<DeviceRecordViewDto>(url, HttpMethod.Get, token, null);
        }

        public Task<IEnumerable<DeviceRecordViewDto>> GetDeviceListAsync(string token, Guid companyGuid, string moduleCode)
        {
            // The Guid is inserted in its default hyphenated 36-character form, and moduleCode is
            // inserted as given.
            var url = $"managed/device/{companyGuid}/{moduleCode}";
            // Uses the same managed/device prefix as GetDeviceAsync, and the two extra segments
            // pick the company and module.
            return SendRequestAsync<IEnumerable<DeviceRecordViewDto>>(url, HttpMethod.Get, token, null);
        }
    }
}
