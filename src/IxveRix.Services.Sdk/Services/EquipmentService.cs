/*
 * Exposes an equipment web API as thin asynchronous calls. Each public method builds a relative
 * path, sometimes with a Guid, string or tick count inserted, and picks an HTTP verb. It then
 * hands the path, the verb, the caller's token and an optional body to the inherited
 * SendRequestAsync and returns that task without awaiting it. The class holds no fields, so calls
 * need no particular order and each one stands alone. The generic argument on each call sets the
 * type the response is read as.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    /// <summary>
    /// Sealed, so routes can only be changed here and not overridden in a subclass; request sending
    /// comes from AliveService.
    /// </summary>
    public sealed class EquipmentService : AliveService, IEquipmentService
    {
        /// <summary>
        /// Passes the base URL straight to the base constructor, which decides how it is combined
        /// with the relative paths below.
        /// </summary>
        public EquipmentService(string baseUrl) : base(baseUrl)
        {
        }

        /// <summary>
        /// Alternative to the URL form that takes an IWebApiClient already built by the caller and
        /// passes it to the base constructor.
        /// </summary>
        public EquipmentService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Uses the lowercase whoami route, unlike the capitalized resource routes, and still sends
        /// the token.
        /// </summary>
        public Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
        {
            var subUrl = "whoami";
            return SendRequestAsync<ServiceDescriptionDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// Create and update share the Equipment path and differ only in verb: POST is read back as
        /// the new record's Guid, PUT as a bool.
        /// </summary>
        public Task<Guid> CreateEquipmentAsync(string token, EquipmentDto equipmentDto)
        {
            var subUrl = "Equipment";
            return SendRequestAsync<Guid>(subUrl, HttpMethod.Post, token, equipmentDto);
        }

        public Task<bool> UpdateEquipmentAsync(string token, EquipmentDto equipmentDto)
        {
            var subUrl = "Equipment";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, equipmentDto);
        }

        /// <summary>
        /// The path is built under Product, not Equipment, so the id is sent with DELETE to
        /// Product/{equipmentId}.
        /// </summary>
        public Task<bool> DeleteEquipmentAsync(string token, Guid equipmentId)
        {
            var subUrl = $"Product/{equipmentId}";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Delete, token);
        }

        /// <summary>
        /// A Guid interpolates in its default hyphenated form, so the path is Equipment/ followed
        /// by a 36-character id.
        /// </summary>
        public Task<EquipmentDto> GetEquipmentAsync(string token, Guid equipmentId)
        {
            var subUrl = $"Equipment/{equipmentId}";
            return SendRequestAsync<EquipmentDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// This read uses POST with no body; the list routes differ only by suffix: none, Full, or
        /// Scant.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListAsync(string token)
        {
            var subUrl = $"EquipmentList";
            return SendRequestAsync<IReadOnlyCollection<EquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        public Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListFullAsync(string token)
        {
            var subUrl = $"EquipmentList/Full";
            return SendRequestAsync<IReadOnlyCollection<EquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Overload of the Full list narrowed to one company by appending its Guid as an extra path
        /// segment.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListFullAsync(string token, Guid companyGuid)
        {
            var subUrl = $"EquipmentList/Full/{companyGuid}";
            return SendRequestAsync<IReadOnlyCollection<EquipmentDto>>(subUrl, HttpMethod.Post, token);
        }
        public Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentListScantAsync(string token)
        {
            var subUrl = $"EquipmentList/Scant";
            return SendRequestAsync<IReadOnlyCollection<EquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Returns the equipment tied to one product model, again through a bodiless POST.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentDto>> GetEquipmentForModelAsync(string token, Guid productModelId)
        {
            var subUrl = $"EquipmentForModel/{productModelId}";
            return SendRequestAsync<IReadOnlyCollection<EquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Sends the whole sequence as a single PUT body to the EquipmentList path that the list
        /// read posts to; only the verb tells the two apart.
        /// </summary>
        public Task<bool> UpdateEquipmentListAsync(string token, IEnumerable<EquipmentDto> equipmentDtoList)
        {
            var subUrl = "EquipmentList";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, equipmentDtoList);
        }

        /// <summary>
        /// The status list is read with GET, while the update below goes to Equipment/Status with
        /// PUT and a body.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentStatusDto>> GetEquipmentStatusListAsync(string token)
        {
            var subUrl = "EquipmentStatusList";
            return SendRequestAsync<IReadOnlyCollection<EquipmentStatusDto>>(subUrl, HttpMethod.Get, token);
        }

        public Task<bool> UpdateEquipmentStatusAsync(string token, EquipmentStatusUpdateDto equipmentStatusUpdateDto)
        {
            var subUrl = "Equipment/Status";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, equipmentStatusUpdateDto);
        }

        public Task<IReadOnlyCollection<EquipmentTagDto>> GetEquipmentTagListAsync(string token)
        {
            var subUrl = "TagList";
            return SendRequestAsync<IReadOnlyCollection<EquipmentTagDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// This overload keeps the tag-list name but targets TagsForProduct, so it returns the tags
        /// of one item rather than all tags.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentTagDto>> GetEquipmentTagListAsync(string token, Guid equipmentGuid)
        {

            var subUrl = $"TagsForProduct/{equipmentGuid}";
            return SendRequestAsync<IReadOnlyCollection<EquipmentTagDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// tagId is joined to the path as given, so a value of A1 gives ClaimTag/A1.
        /// </summary>
        public Task<IReadOnlyCollection<EquipmentTagDto>> SearchClaimTagAsync(string token, string tagId)
        {
            var subUrl = "ClaimTag/" + tagId;
            return SendRequestAsync<IReadOnlyCollection<EquipmentTagDto>>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// All single-tag routes sit under ProductTag: GET and DELETE carry the id in the path,
        /// while POST and PUT send the dto as the body.
        /// </summary>
        public Task<EquipmentTagDto> GetEquipmentTagAsync(string token, Guid equipmentTagGuid)
        {
            var subUrl = $"ProductTag/{equipmentTagGuid}";
            return SendRequestAsync<EquipmentTagDto>(subUrl, HttpMethod.Get, token);
        }

        public Task<Guid> CreateEquipmentTagAsync(string token, EquipmentTagDto equipmentTagDto)
        {
            var subUrl = "ProductTag";
            return SendRequestAsync<Guid>(subUrl, HttpMethod.Post, token, equipmentTagDto);
        }

        public Task<bool> UpdateEquipmentTagAsync(string token, EquipmentTagDto equipmentTagDto)
        {
            var subUrl = "ProductTag";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, equipmentTagDto);
        }

        public Task<bool> DeleteEquipmentTagAsync(string token, Guid elementId)
        {
            var subUrl = $"ProductTag/{elementId}";
            return SendRequestAsync<bool>(subUrl, HttpMethod.Delete, token);
        }
        /// <summary>
        /// The tick count is written as a plain decimal number, so 12345 gives
        /// EquipmentChangedList/12345.
        /// </summary>
        public Task<EquipmentChangedListDto> GetEquipmentChangedList(string token, long lastSyncDateTicks)
        {
            var subUrl = $"EquipmentChangedList/{lastSyncDateTicks}";

            return SendRequestAsync<EquipmentChangedListDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// The connected lists are typed as IEnumerable rather than IReadOnlyCollection and are
        /// fetched with POST without a body.
        /// </summary>
        public Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedEquipmentListForCompanyAsync(string token, Guid companyGuid)
        {
            var subUrl = $"ConnectedEquipmentListForCompany/{companyGuid}";

            return SendRequestAsync<IEnumerable<ConnectedEquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Takes no filter argument, so the path is fixed and only the token varies.
        /// </summary>
        public Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedHubListAsync(string token)
        {
            var subUrl = $"ConnectedHubList";

            return SendRequestAsync<IEnumerable<ConnectedEquipmentDto>>(subUrl, HttpMethod.Post, token);
        }
        
        /// <summary>
        /// Same result type as the company list, but filtered by a custody worker's Guid instead.
        /// </summary>
        public Task<IEnumerable<ConnectedEquipmentDto>> GetConnectedEquipmentListForCustodyWorkerAsync(string token, Guid workerGuid)
        {
            var subUrl = $"ConnectedEquipmentListForCustodyWorker/{workerGuid}";

            return SendRequestAsync<IEnumerable<ConnectedEquipmentDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Reads a single connected item by product Guid with GET.
        /// </summary>
        public Task<ConnectedEquipmentDto> GetConnectedEquipmentAsync(string token, Guid productGuid)
        {
            var subUrl = $"ConnectedEquipment/{productGuid}";

            return SendRequestAsync<ConnectedEquipmentDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// Both values become path segments with rfId first, so ABC and a company id give
        /// ConnectedEquipmentByRfid/ABC/ followed by that id.
        /// </summary>
        public Task<ConnectedEquipmentDto> GetConnectedEquipmentByRfidAsync(string token, string rfId, Guid companyGuid)
        {
            var subUrl = $"ConnectedEquipmentByRfid/{rfId}/{companyGuid}";

            return SendRequestAsync<ConnectedEquipmentDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// The product Guid goes in the path and the connection data in the PUT body; the response
        /// is read as a bool.
        /// </summary>
        public Task<bool> UpdateEquipmentConnectionAsync(string token, Guid productGuid, FusionConnectDataDto fusionConnectData)    
        {
            var subUrl = $"EquipmentConnection/{productGuid}";

            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, fusionConnectData);
        }

        /// <summary>
        /// Updates custody for one product, with its id in the path and the worker in the body.
        /// </summary>
        public Task<bool> UpdateEquipmentCustodyAsync(string token, Guid productGuid, CustodyWorkerDto connectedWorker)
        {
            var subUrl = $"EquipmentCustody/{productGuid}";

            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, connectedWorker);
        }

        /// <summary>
        /// The list form puts no id in the path; all custody entries travel together in one PUT
        /// body.
        /// </summary>
        public Task<bool> UpdateEquipmentCustodyListAsync(string token, List<EquipmentCustodyDto> list)
        {
            var subUrl = $"EquipmentCustodyList";

            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, list);
        }

        /// <summary>
        /// The filter routes mirror the connected equipment routes: the list uses POST, and single
        /// reads use GET.
        /// </summary>
        public Task<IEnumerable<ConnectedFilterDto>> GetConnectedFilterListAsync(string token)
        {
            var subUrl = $"ConnectedFilterList";

            return SendRequestAsync<IEnumerable<ConnectedFilterDto>>(subUrl, HttpMethod.Post, token);
        }

        /// <summary>
        /// Looks up one connected filter by its product Guid.
        /// </summary>
        public Task<ConnectedFilterDto> GetConnectedFilterAsync(string token, Guid productGuid)
        {
            var subUrl = $"ConnectedFilter/{productGuid}";

            return SendRequestAsync<ConnectedFilterDto>(subUrl, HttpMethod.Get, token);
        }

        /// <summary>
        /// Same shape as the equipment connection update: id in the path and usage data as the PUT
        /// body.
        /// </summary>
        public Task<bool> UpdateFilterConnectionAsync(string token, Guid productGuid, FilterUsageDto filterUsageData)
        {
            var subUrl = $"FilterConnection/{productGuid}";

            return SendRequestAsync<bool>(subUrl, HttpMethod.Put, token, filterUsageData);
        }

        /// <summary>
        /// As with equipment, the rfid string comes first and the company Guid second in the path.
        /// </summary>
        public Task<ConnectedFilterDto> GetConnectedFilterByRfidAsync(string token, string rfid, Guid companyGuid)
        {
            var subUrl = $"ConnectedFilterByRfid/{rfid}/{companyGuid}";

            return SendRequestAsync<ConnectedFilterDto>(subUrl, HttpMethod.Get, token);
        }
    }
}
