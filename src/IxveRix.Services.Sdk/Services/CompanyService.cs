/*
 * Wraps a remote web API for companies, org units, areas, locations, beacons, tags, site hierarchy
 * and company configuration as typed async calls. Nearly every method builds a relative route
 * string, picks an HTTP verb, and passes the route, verb, caller's token and an optional body to
 * SendRequestAsync inherited from AliveService, then returns its typed result unchanged. Logo
 * calls go through GetArtifactContentAsync and SendFileRequestAsync instead. The class declares no
 * fields, so calls are independent and need no particular order. A few methods work locally: four
 * list reads filter a full list by company on the client, and the site hierarchy methods walk the
 * returned tree into a flat, de-duplicated list and fill in parent links.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
    /// <summary>
    /// Each public method maps to one API route, and nothing here checks the route strings or
    /// verbs, so they must match the server exactly. Most list reads go out as POST with no body,
    /// while single-item reads use GET.
    /// </summary>
    public sealed class CompanyService : AliveService, ICompanyService
    {
        /// <summary>
        /// The service can be built from a base URL or from an existing IWebApiClient. Both
        /// constructors pass the argument straight to AliveService and add nothing of their own.
        /// </summary>
        public CompanyService(string baseUrl) : base(baseUrl)
        {
        }

        public CompanyService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public async Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
        {
            return await SendRequestAsync<ServiceDescriptionDto>("whoami", HttpMethod.Get, token);
        }

        /// <summary>
        /// CompanyListAll and CompanyList are separate routes, both read with POST and no body. Any
        /// difference between the two results is decided by the server.
        /// </summary>
        public async Task<IReadOnlyCollection<CompanyDto>> GetCompanyListAllAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<CompanyDto>>("CompanyListAll", HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<CompanyDto>> GetCompanyListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<CompanyDto>>("CompanyList", HttpMethod.Post, token);
        }

        /// <summary>
        /// A Guid interpolates in its default D format, so 3f2504e0-4f89-11d3-9a0c-0305e82c3301
        /// gives ChildCompaniesForCompany/3f2504e0-4f89-11d3-9a0c-0305e82c3301/. The trailing slash
        /// is part of the string and is sent as is.
        /// </summary>
        public async Task<IReadOnlyCollection<CompanyDto>> GetChildCompaniesAsync(string token, Guid parentCompanyId)
        {
            var apiMethod = $"ChildCompaniesForCompany/{parentCompanyId}/";

            return await SendRequestAsync<IReadOnlyCollection<CompanyDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<CompanyDto> GetTorradorCompanyAsync(string token)
        {
            var apiMethod = "TorradorCompany";

            return await SendRequestAsync<CompanyDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<CompanyDto> GetCompanyAsync(string token, Guid companyId)
        {
            var apiMethod = $"CompanyByGuid/{companyId}";

            return await SendRequestAsync<CompanyDto>(apiMethod, HttpMethod.Get, token);
        }

        /// <summary>
        /// Create and update share the Company route and differ only by verb: POST yields the new
        /// Guid and PUT yields a bool. The update route carries no id, so which company changes
        /// depends only on the DTO in the body.
        /// </summary>
        public async Task<Guid> CreateCompanyAsync(string token, CompanyDto companyDto)
        {
            return await SendRequestAsync<Guid>("Company", HttpMethod.Post, token, content: companyDto);
        }

        public async Task<bool> UpdateCompanyAsync(string token, CompanyDto companyDto)
        {
            return await SendRequestAsync<bool>("Company", HttpMethod.Put, token, content: companyDto);
        }

        /// <summary>
        /// Unlike the other company calls, this one takes an int id, so the route carries a number
        /// such as Company/42. The request itself is a DELETE.
        /// </summary>
        public async Task<bool> DeactivateCompanyAsync(string token, int companyId)
        {
            var apiMethod = $"Company/{companyId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// fileName is interpolated without URL encoding, so a name holding '/' or '?' changes the
        /// route instead of naming one file. The tuple is returned exactly as
        /// GetArtifactContentAsync produces it.
        /// </summary>
        public async Task<(byte[], string)> GetLogo(string token, string fileName)
        {
            var apiMethod = $"CompanyLogoContent/{fileName}";

            return await GetArtifactContentAsync(apiMethod, HttpMethod.Get, token);
        }

        /// <summary>
        /// Uploads through SendFileRequestAsync rather than SendRequestAsync. It passes the route,
        /// POST, the token, the file name, an empty string argument and the caller's stream, and
        /// returns that call's string result.
        /// </summary>
        public async Task<string> UpdateLogo(string token, Guid companyId, string fileName, Stream fileStream)
        {
            var apiMethod = $"UpdateCompanyLogo/{companyId}";
            return await SendFileRequestAsync<string>(apiMethod, HttpMethod.Post, token, fileName, string.Empty, fileStream);
        }

        /// <summary>
        /// Uses the same company Guid route shape as UpdateLogo, but with the CompanyLogo prefix
        /// and a DELETE verb.
        /// </summary>
        public async Task<bool> DeleteLogoAsync(string token, Guid companyId)
        {
            var apiMethod = $"CompanyLogo/{companyId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// moduleCode goes into the path unencoded. A null value interpolates as nothing, which
        /// leaves the route as CompanyListByModule/ with an empty last segment.
        /// </summary>
        public async Task<IReadOnlyCollection<CompanyDto>> GetCompanyListByModuleCodeAsync(string token, string moduleCode)
        {
            var apiMethod = $"CompanyListByModule/{moduleCode}";
            return await SendRequestAsync<IReadOnlyCollection<CompanyDto>>(apiMethod, HttpMethod.Post, token);
        }

        /// <summary>
        /// The $ prefix has no placeholders, so this route is a constant and the companylogo
        /// segment never varies.
        /// </summary>
        public async Task<string> GetArtifactStorageAccessAsync(string token)
        {
            var apiMethod = $"ArtifactStorageAccess/companylogo";

            return await SendRequestAsync<string>(apiMethod, HttpMethod.Get, token);

        }

        public async Task<IReadOnlyCollection<CountryDto>> GetCountryListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<CountryDto>>("CountryList", HttpMethod.Post, token);
        }

        /// <summary>
        /// countryCode is inserted raw, with the same encoding and null behaviour as moduleCode
        /// above.
        /// </summary>
        public async Task<IReadOnlyCollection<StateDto>> GetCountryStateListAsync(string token, string countryCode)
        {
            return await SendRequestAsync<IReadOnlyCollection<StateDto>>($"CountryStateList/{countryCode}", HttpMethod.Post, token);
        }

        /// <summary>
        /// Fetches every org unit from OrgUnitList, keeps those whose CompanyGuid equals companyId,
        /// and copies the matches into a ReadOnlyCollection. No match gives an empty collection,
        /// and a null response makes Where throw ArgumentNullException.
        /// GetOrgUnitListForCompanyAsync reaches the filtered list through its route instead.
        /// </summary>
        public async Task<IReadOnlyCollection<OrgUnitDto>> GetOrgUnitListAsync(string token, Guid companyId)
        {
            return (await SendRequestAsync<IReadOnlyCollection<OrgUnitDto>>("OrgUnitList", HttpMethod.Post, token)).Where(x => x.CompanyGuid == companyId).ToList().AsReadOnly();
        }

        public async Task<IReadOnlyCollection<OrgUnitDto>> GetOrgUnitListForCompanyAsync(string token, Guid companyGuid)
        {
            string apiMethod = $"OrgUnitListForCompany/{companyGuid}";

            return await SendRequestAsync<IReadOnlyCollection<OrgUnitDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<OrgUnitHierarchyDto>> GetOrgUnitHierarchyListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<OrgUnitHierarchyDto>>("OrgUnitNames", HttpMethod.Post, token);
        }

        public async Task<OrgUnitDto> GetOrgUnitAsync(string token, Guid orgUnitId)
        {
            var apiMethod = $"OrgUnit/{orgUnitId}";

            return await SendRequestAsync<OrgUnitDto>(apiMethod, HttpMethod.Get, token);
        }

        /// <summary>
        /// The two create calls differ only in the route. This one posts the DTO to bare OrgUnit;
        /// the next one puts the company Guid in the path. Both return the new Guid.
        /// </summary>
        public async Task<Guid> CreateOrgUnitAsync(string token, OrgUnitDto orgUnitDto)
        {
            return await SendRequestAsync<Guid>("OrgUnit", HttpMethod.Post, token, content: orgUnitDto);
        }

        public async Task<Guid> CreateOrgUnitForCompanyAsync(string token, Guid companyGuid, OrgUnitDto orgUnitDto)
        {
            return await SendRequestAsync<Guid>($"OrgUnit/{companyGuid}", HttpMethod.Post, token, content: orgUnitDto);
        }

        /// <summary>
        /// The route carries no id, so which unit is updated depends only on the body.
        /// </summary>
        public async Task<bool> UpdateOrgUnitAsync(string token, OrgUnitDto orgUnitDto)
        {
            return await SendRequestAsync<bool>("OrgUnit", HttpMethod.Put, token, content: orgUnitDto);
        }

        /// <summary>
        /// Shares the OrgUnit/{guid} route with GetOrgUnitAsync; only the DELETE verb tells the two
        /// apart.
        /// </summary>
        public async Task<bool> DeleteOrgUnitAsync(string token, Guid guid)
        {
            var apiMethod = $"OrgUnit/{guid}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// Returns OrgUnitFullDto, a different type from the OrgUnitDto that the other org unit
        /// reads use, though this is still a GET by company Guid.
        /// </summary>
        public async Task<OrgUnitFullDto> GetTopOrgUnitAsync(string token, Guid companyGuid)
        {
            var apiMethod = $"TopOrgUnit/{companyGuid}";

            return await SendRequestAsync<OrgUnitFullDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<IReadOnlyCollection<OrgUnitTypeDto>> GetOrgUnitTypeListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<OrgUnitTypeDto>>("OrgUnitTypeList", HttpMethod.Post, token);
        }

        /// <summary>
        /// This overload adds the company Guid as a route segment. The parameterless overload above
        /// posts to the bare OrgUnitTypeList route.
        /// </summary>
        public async Task<IReadOnlyCollection<OrgUnitTypeDto>> GetOrgUnitTypeListAsync(string token, Guid companyGuid)
        {
            return await SendRequestAsync<IReadOnlyCollection<OrgUnitTypeDto>>($"OrgUnitTypeList/{companyGuid}", HttpMethod.Post, token);
        }

        public async Task<OrgUnitTypeDto> GetOrgUnitTypeAsync(string token, Guid orgUnitTypeId)
        {
            var apiMethod = $"OrgUnitType/{orgUnitTypeId}";

            return await SendRequestAsync<OrgUnitTypeDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateOrgUnitTypeAsync(string token, OrgUnitTypeDto orgUnitTypeDto)
        {
            return await SendRequestAsync<Guid>("OrgUnitType", HttpMethod.Post, token, content: orgUnitTypeDto);
        }

        public async Task<bool> UpdateOrgUnitTypeAsync(string token, OrgUnitTypeDto orgUnitTypeDto)
        {
            return await SendRequestAsync<bool>("OrgUnitType", HttpMethod.Put, token, content: orgUnitTypeDto);
        }

        public async Task<bool> DeleteOrgUnitTypeAsync(string token, Guid guid)
        {
            var apiMethod = $"OrgUnitType/{guid}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// AreaList, AllAreaList and AllAreas are three distinct routes. The last one comes back as
        /// IEnumerable rather than IReadOnlyCollection, so callers should not assume it has a
        /// Count.
        /// </summary>
        public async Task<IReadOnlyCollection<AreaDto>> GetAreaListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<AreaDto>>("AreaList", HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<AreaDto>> GetAllAreaListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<AreaDto>>("AllAreaList", HttpMethod.Post, token);
        }

        /// <summary>
        /// Despite lacking the Async suffix, this method is asynchronous like the rest and must be
        /// awaited.
        /// </summary>
        public async Task<IReadOnlyCollection<AreaDto>> GetAreaListByCompanyGuid(string token, Guid companyGuid)
        {
            var apiMethod = $"AreaListForCompany/{companyGuid}";
            return await SendRequestAsync<IReadOnlyCollection<AreaDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<AreaDto>> GetAreaListForOrgUnitAsync(string token, Guid orgUnitGuid)
        {
            var apiMethod = $"AreaListForOrgUnit/{orgUnitGuid}";
            return await SendRequestAsync<IReadOnlyCollection<AreaDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<AreaDto> GetAreaAsync(string token, Guid areaId)
        {
            var apiMethod = $"Area/{areaId}";

            return await SendRequestAsync<AreaDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateAreaAsync(string token, AreaDto areaDto)
        {
            return await SendRequestAsync<Guid>("Area", HttpMethod.Post, token, content: areaDto);
        }

        /// <summary>
        /// Same pattern as the org unit overloads: the company Guid rides in the route, and the new
        /// area's Guid is returned.
        /// </summary>
        public async Task<Guid> CreateAreaForCompanyAsync(string token, Guid companyGuid, AreaDto areaDto)
        {
            return await SendRequestAsync<Guid>($"Area/{companyGuid}", HttpMethod.Post, token, content: areaDto);
        }

        public async Task<bool> UpdateAreaAsync(string token, AreaDto areaDto)
        {
            return await SendRequestAsync<bool>("Area", HttpMethod.Put, token, content: areaDto);
        }

        public async Task<bool> DeleteAreaAsync(string token, Guid elementId)
        {
            var apiMethod = $"Area/{elementId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// Also asynchronous despite its name; it reads the Timezones list with POST and no body.
        /// </summary>
        public async Task<IReadOnlyCollection<TimeZoneDto>> GetTimeZones(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<TimeZoneDto>>("Timezones", HttpMethod.Post, token);
        }

        public async Task<IEnumerable<AreaDto>> GetAllAreasAsync(string token)
        {
            return await SendRequestAsync<IEnumerable<AreaDto>>("AllAreas", HttpMethod.Post, token);
        }

        /// <summary>
        /// The name to look up travels in the AreaSearchCriteriaDto body rather than in the path,
        /// so it needs no URL encoding, unlike the string route segments elsewhere.
        /// </summary>
        public async Task<AreaDto> GetAreaByNameAsync(string token, AreaSearchCriteriaDto areaSearchCriteria)
        {
            return await SendRequestAsync<AreaDto>("AreaByName", HttpMethod.Post, token, content: areaSearchCriteria);
        }

        /// <summary>
        /// Reads the whole AreaTypeList as IEnumerable and filters by CompanyGuid on the client,
        /// with the same null and empty behaviour as GetOrgUnitListAsync.
        /// GetAreaTypeListWithCompanyAsync below asks the server for one company instead.
        /// </summary>
        public async Task<IReadOnlyCollection<AreaTypeDto>> GetAreaTypeListAsync(string token, Guid companyId)
        {
            return (await SendRequestAsync<IEnumerable<AreaTypeDto>>("AreaTypeList", HttpMethod.Post, token)).Where(x => x.CompanyGuid == companyId).ToList().AsReadOnly();
        }

        public async Task<IReadOnlyCollection<AreaTypeDto>> GetAreaTypeListWithCompanyAsync(string token, Guid companyId)
        {
            var apiMethod = $"AreaTypeList/{companyId}";

            return await SendRequestAsync<IReadOnlyCollection<AreaTypeDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<AreaTypeDto> GetAreaTypeAsync(string token, Guid areaTypeId)
        {
            var apiMethod = $"AreaType/{areaTypeId}";

            return await SendRequestAsync<AreaTypeDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateAreaTypeAsync(string token, AreaTypeDto areaTypeDto)
        {
            return await SendRequestAsync<Guid>("AreaType", HttpMethod.Post, token, content: areaTypeDto);
        }

        public async Task<bool> UpdateAreaTypeAsync(string token, AreaTypeDto areaTypeDto)
        {
            return await SendRequestAsync<bool>("AreaType", HttpMethod.Put, token, content: areaTypeDto);
        }

        public async Task<bool> DeleteAreaTypeAsync(string token, Guid areaTypeId)
        {
            var apiMethod = $"AreaType/{areaTypeId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// Client-side company filter over the full LocationList, materialized with ToList so the
        /// result is a fixed ReadOnlyCollection.
        /// </summary>
        public async Task<IReadOnlyCollection<LocationDto>> GetLocationListAsync(string token, Guid companyId)
        {
            return (await SendRequestAsync<IEnumerable<LocationDto>>("LocationList", HttpMethod.Post, token)).Where(x => x.CompanyGuid == companyId).ToList().AsReadOnly();
        }

        /// <summary>
        /// Server-filtered counterpart of the method above. It returns IEnumerable, not a read-only
        /// collection.
        /// </summary>
        public async Task<IEnumerable<LocationDto>> GetLocationListForCompanyAsync(string token, Guid companyId)
        {
            var apiMethod = $"LocationListForCompany/{companyId}";
            return await SendRequestAsync<IEnumerable<LocationDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<LocationDto> GetLocationAsync(string token, Guid locationId)
        {
            var apiMethod = $"Location/{locationId}";

            return await SendRequestAsync<LocationDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateLocationAsync(string token, LocationDto locationDto)
        {
            return await SendRequestAsync<Guid>("Location", HttpMethod.Post, token, content: locationDto);
        }

        public async Task<Guid> CreateLocationForCompanyAsync(string token, Guid companyGuid, LocationDto locationDto)
        {
            return await SendRequestAsync<Guid>($"Location/{companyGuid}", HttpMethod.Post, token, content: locationDto);
        }

        public async Task<bool> UpdateLocationAsync(string token, LocationDto locationDto)
        {
            return await SendRequestAsync<bool>("Location", HttpMethod.Put, token, content: locationDto);
        }

        public async Task<bool> DeleteLocationAsync(string token, Guid locationId)
        {
            var apiMethod = $"Location/{locationId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// Location types are filtered by company on the client in the same way; no server-side
        /// variant is declared here.
        /// </summary>
        public async Task<IReadOnlyCollection<LocationTypeDto>> GetLocationTypeListAsync(string token, Guid companyId)
        {
            return (await SendRequestAsync<IEnumerable<LocationTypeDto>>("LocationTypeList", HttpMethod.Post, token)).Where(x => x.CompanyGuid == companyId).ToList().AsReadOnly();
        }

        public async Task<LocationTypeDto> GetLocationTypeAsync(string token, Guid locationTypeId)
        {
            var apiMethod = $"LocationType/{locationTypeId}";

            return await SendRequestAsync<LocationTypeDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateLocationTypeAsync(string token, LocationTypeDto locationTypeDto)
        {
            return await SendRequestAsync<Guid>("LocationType", HttpMethod.Post, token, content: locationTypeDto);
        }

        public async Task<bool> UpdateLocationTypeAsync(string token, LocationTypeDto locationTypeDto)
        {
            return await SendRequestAsync<bool>("LocationType", HttpMethod.Put, token, content: locationTypeDto);
        }

        public async Task<bool> DeleteLocationTypeAsync(string token, Guid locationTypeId)
        {
            var apiMethod = $"LocationType/{locationTypeId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        public async Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<SiteElementDto>>("SiteHierarchy", HttpMethod.Get, token);
        }

        /// <summary>
        /// Both hierarchy reads return a nested tree of SiteElementDto.
        /// GetSiteHierarchyFlattenedElementListAsync is what turns that tree into a flat list.
        /// </summary>
        public async Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyForCompanyAsync(string token, Guid companyId)
        {
            return await SendRequestAsync<IReadOnlyCollection<SiteElementDto>>($"SiteHierarchyForCompany/{companyId}", HttpMethod.Get, token);
        }

        /// <summary>
        /// Sends the whole sequence of elements for one company as the PUT body; the bool is
        /// whatever the server answers.
        /// </summary>
        public async Task<bool> UpdateSiteHierarchyForCompanyAsync(string token, Guid companyId, IEnumerable<SiteElementDto> siteElementDtos)
        {
            return await SendRequestAsync<bool>($"SiteHierarchyForCompany/{companyId}", HttpMethod.Put, token, content: siteElementDtos);
        }

        public async Task<bool> UpdateSiteHierarchyAsync(string token, IEnumerable<SiteElementDto> siteElementDtos)
        {
            return await SendRequestAsync<bool>("SiteHierarchy", HttpMethod.Put, token, content: siteElementDtos);
        }

        /// <summary>
        /// Flattens the hierarchy for all companies and keeps elements whose ParentGuid is empty.
        /// Flattening sets ParentGuid on every child it visits, so an element that appears both as
        /// a root and as some element's child is dropped here.
        /// </summary>
        public async Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyTopLevelElementListAsync(string token)
        {
            var siteHierarchyElementList = await GetSiteHierarchyFlattenedElementListAsync(token);

            return siteHierarchyElementList.Where(x => !x.ParentGuid.HasValue).ToArray();
        }

        /// <summary>
        /// Turns the tree into a breadth-first list in which each ElementGuid appears once. The
        /// same DTO objects are returned rather than copies, and they are modified along the way.
        /// With no companyId the all-companies hierarchy is read; otherwise the company route is
        /// used.
        /// </summary>
        public async Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyFlattenedElementListAsync(string token, Guid? companyId = default(Guid?))
        {
            // Holds every ElementGuid already queued, so duplicates and cycles in the tree are
            // added once and the walk ends.
            var elementIdSet = new HashSet<Guid>();

            var siteHierarchyElementList = !companyId.HasValue ? (await GetSiteHierarchyAsync(token)).ToList() : (await GetSiteHierarchyForCompanyAsync(token, companyId.Value)).ToList();

            var elementList = new List<SiteElementDto>();

            // Seeds the list with top-level items. Items without an ElementGuid are skipped,
            // together with their whole subtree, and a repeated Guid keeps only its first item.
            foreach (var item in siteHierarchyElementList)
            {
                if (item.ElementGuid.HasValue && elementIdSet.Add(item.ElementGuid.Value))
                    elementList.Add(item);
            }

            // Uses an index loop because elementList grows while it is read; a foreach would throw
            // InvalidOperationException. For roots A with children B and C, where B has child D,
            // the list goes from [A] to [A,B,C] to [A,B,C,D].
            for (var i = 0; i < elementList.Count; i++)
            {
                var element = elementList[i];

                // Replaces null ChildElements with an empty array on the returned DTO, so callers
                // can iterate children without a null check.
                element.ChildElements = element.ChildElements ?? new SiteElementDto[] { };

                foreach (var child in element.ChildElements)
                {
                    // Parent links are written for every child, including duplicates and children
                    // with no Guid. A child listed under two parents ends up with the last parent
                    // visited.
                    child.ParentGuid = element.ElementGuid;
                    child.ParentName = element.ElementName;

                    // Only unseen Guids are queued. A child already reached through another path
                    // keeps its first position but still gets the new parent link set above.
                    if (child.ElementGuid.HasValue && elementIdSet.Add(child.ElementGuid.Value))
                        elementList.Add(child);
                }
            }

            // Returns elements in breadth-first order, with roots first in server order. Root
            // items keep whatever ParentGuid the server sent.
            return elementList;
        }

        public async Task<SiteElementDto> GetSiteElementAsync(string token, Guid elementId)
        {
            var apiMethod = $"SiteHierarchyElement/{elementId}";

            return await SendRequestAsync<SiteElementDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<Guid> CreateSiteElementAsync(string token, SiteElementDto elementDto)
        {
            return await SendRequestAsync<Guid>("SiteHierarchyElement", HttpMethod.Post, token, content: elementDto);
        }

        /// <summary>
        /// Unlike the other update calls, this one yields a Guid rather than a bool from its PUT.
        /// </summary>
        public async Task<Guid> UpdateSiteElementAsync(string token, SiteElementDto elementDto)
        {
            return await SendRequestAsync<Guid>("SiteHierarchyElement", HttpMethod.Put, token, content: elementDto);
        }

        public async Task<bool> DeleteSiteElementAsync(string token, Guid elementId)
        {
            // The trailing true segment is a constant and is appended on every call.
            var apiMethod = $"SiteHierarchyElement/{elementId}/true";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        public async Task<IReadOnlyCollection<BeaconDto>> GetBeaconListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<BeaconDto>>("BeaconList", HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<BeaconDto>> GetBeaconListForAreaAsync(string token, Guid areaGuid)
        {
            var apiMethod = $"BeaconListForArea/{areaGuid}";
            return await SendRequestAsync<IReadOnlyCollection<BeaconDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<BeaconDto> GetBeaconAsync(string token, Guid beaconId)
        {
            return await SendRequestAsync<BeaconDto>($"Beacon/{beaconId}", HttpMethod.Get, token);
        }

        public async Task<Guid> CreateBeaconAsync(string token, BeaconDto beaconDto)
        {
            return await SendRequestAsync<Guid>("Beacon", HttpMethod.Post, token, content: beaconDto);
        }

        public async Task<bool> UpdateBeaconAsync(string token, BeaconDto beaconDto)
        {
            return await SendRequestAsync<bool>("Beacon", HttpMethod.Put, token, content: beaconDto);
        }

        public async Task<bool> DeleteBeaconAsync(string token, Guid beaconId)
        {
            return await SendRequestAsync<bool>($"Beacon/{beaconId}", HttpMethod.Delete, token);
        }

        /// <summary>
        /// Uses its own BeaconConnection route, separate from the Beacon route used by
        /// UpdateBeaconAsync, though both take a BeaconDto with PUT.
        /// </summary>
        public async Task<bool> UpdateBeaconConnectionAsync(string token, BeaconDto beaconDto)
        {
            return await SendRequestAsync<bool>("BeaconConnection", HttpMethod.Put, token, content: beaconDto);
        }

        public async Task<IReadOnlyCollection<AreaTagDto>> GetTagsListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<AreaTagDto>>("AreaTagList", HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<AreaTagDto>> GetTagsForAreaListAsync(string token, Guid areaId)
        {
            var apiMethod = $"TagsForArea/{areaId}";
            return await SendRequestAsync<IReadOnlyCollection<AreaTagDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<IReadOnlyCollection<TagTypeDto>> GetTagTypesListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<TagTypeDto>>("TagTypes", HttpMethod.Post, token);
        }

        public async Task<Guid> CreateAreaTagAsync(string token, AreaTagDto areaTagDto)
        {
            return await SendRequestAsync<Guid>("AreaTag", HttpMethod.Post, token, content: areaTagDto);
        }

        public async Task<bool> UpdateAreaTagAsync(string token, AreaTagDto areaTagDto)
        {
            return await SendRequestAsync<bool>("AreaTag", HttpMethod.Put, token, content: areaTagDto);
        }

        public async Task<bool> DeleteAreaTagAsync(string token, Guid elementId)
        {
            var apiMethod = $"AreaTag/{elementId}";

            return await SendRequestAsync<bool>(apiMethod, HttpMethod.Delete, token);
        }

        /// <summary>
        /// The long is written into the path as plain decimal digits; the value is taken from the
        /// caller as is.
        /// </summary>
        public async Task<CompanyChangedListDto> GetCompanyChangedList(string token, long lastSyncDateTicks)
        {
            return await SendRequestAsync<CompanyChangedListDto>($"CompanyChangedList/{lastSyncDateTicks}", HttpMethod.Get, token);
        }

        public async Task<CompanyConfigDto> GetCompanyConfigurationAsync(string token, string companyGuid)
        {
            // Builds the route by concatenation, and a null companyGuid concatenates as an empty
            // string, giving CompanyConfiguration/. The Guid string is inserted exactly as given,
            // with no format check.
            return await SendRequestAsync<CompanyConfigDto>("CompanyConfiguration/" + companyGuid, HttpMethod.Get, token);
        }

        public async Task<bool> UpdateCompanyConfigurationAsync(string token, CompanyConfigDto companyConfigDto)
        {
            return await SendRequestAsync<bool>("CompanyConfiguration", HttpMethod.Put, token, content: companyConfigDto);
        }

        public async Task<IReadOnlyCollection<CompanyConfigDto>> GetAllCompanyConfigurationsAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<CompanyConfigDto>>("AllCompanyConfigurations", HttpMethod.Post, token);
        }

        public async Task<IEnumerable<ConnectedAreaDto>> GetConnectedAreaListForCompanyAsync(string token, Guid companyGuid)
        {
            var apiMethod = $"ConnectedAreaListForCompany/{companyGuid}";
            return await SendRequestAsync<IEnumerable<ConnectedAreaDto>>(apiMethod, HttpMethod.Post, token);
        }

        public async Task<ConnectedAreaDto> GetConnectedAreaAsync(string token, Guid id)
        {
            var apiMethod = $"ConnectedArea/{id}";

            return await SendRequestAsync<ConnectedAreaDto>(apiMethod, HttpMethod.Get, token);
        }

        /// <summary>
        /// Both segments come from the caller, and beaconNamespace is inserted without encoding, so
        /// a '/' in it would add a path segment.
        /// </summary>
        public async Task<ConnectedAreaDto> GetConnectedAreaByNamespaceAsync(string token, string beaconNamespace, Guid companyGuid)
        {
            var apiMethod = $"ConnectedAreaByNamespace/{beaconNamespace}/{companyGuid}";

            return await SendRequestAsync<ConnectedAreaDto>(apiMethod, HttpMethod.Get, token);
        }

        public async Task<IReadOnlyCollection<HierarchyElementStatusDto>> GetHierarchyElementStatusListAsync(string token)
        {
            return await SendRequestAsync<IReadOnlyCollection<HierarchyElementStatusDto>>("HierarchyElementStatusList", HttpMethod.Get, token);
        }

        /// <summary>
        /// Wraps the Guid and status code in an AreaStatusUpdateDto and PUTs it to Area/Status. The
        /// status string is passed through unchecked; the location and org unit variants below
        /// follow the same pattern.
        /// </summary>
        public async Task<bool> UpdateAreaStatusAsync(string token, Guid areaGuid, string status)
        {
            var dto = new AreaStatusUpdateDto { AreaGuid = areaGuid, HierarchyElementStatusCode = status };
            return await SendRequestAsync<bool>("Area/Status", HttpMethod.Put, token, content: dto);
        }

        public async Task<bool> UpdateLocationStatusAsync(string token, Guid locationGuid, string status)
        {
            var dto = new LocationStatusUpdateDto { LocationGuid = locationGuid, HierarchyElementStatusCode = status };
            return await SendRequestAsync<bool>("Location/Status", HttpMethod.Put, token, content: dto);
        }

        public async Task<bool> UpdateOrgUnitStatusAsync(string token, Guid orgUnitGuid, string status)
        {
            var dto = new OrgUnitStatusUpdateDto { OrgUnitGuid = orgUnitGuid, HierarchyElementStatusCode = status };
            return await SendRequestAsync<bool>("OrgUnit/Status", HttpMethod.Put, token, content: dto);
        }

        /// <summary>
        /// A body-less GET to a lower-case metrics route that returns one metrics object rather
        /// than a list.
        /// </summary>
        public async Task<CompanyHierarchyMetricsDto> GetCompanyHierarchyMetrics(string token)
        {
            return await SendRequestAsync<CompanyHierarchyMetricsDto>("metrics/companyhierarchy", HttpMethod.Get, token);
        }
    }
}
