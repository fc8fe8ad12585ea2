using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Every member takes the session token as its first argument and returns a Task, so all calls
    /// must be awaited. Most entities are keyed by Guid. The exceptions are DeactivateCompanyAsync,
    /// which takes an int company id, and GetCompanyConfigurationAsync, which takes the company
    /// guid as a string. Create methods return the new Guid and Update/Delete methods return bool,
    /// except UpdateSiteElementAsync, which returns a Guid. Most list results are
    /// IReadOnlyCollection, but GetAllAreasAsync, GetLocationListForCompanyAsync and
    /// GetConnectedAreaListForCompanyAsync return IEnumerable. GetOrgUnitTypeListAsync is
    /// overloaded, with and without a company guid.
    /// </summary>
    public interface ICompanyService : IAlive, ISelfDescribedService
    {
		/// <summary>
		/// Retrieves basic information for each registered company.
		/// If requester is a IxveRix Super admin, it will respond with everything.
		/// If requester is a Company admin, it will response with child companies allowed.
		/// </summary>
		Task<IReadOnlyCollection<CompanyDto>> GetCompanyListAsync(string token);

        /// <summary>
        /// Retrieves basic information for each registered company, Only valid for IxveRix Super admin
        /// </summary>
        Task<IReadOnlyCollection<CompanyDto>> GetCompanyListAllAsync(string token);

        /// <summary>
        /// Retrieves basic information for each child registered company.
        /// If requester is a IxveRix Super admin, it will respond with everything.
        /// If requester is a Company admin, it will response with child companies allowed.
        /// </summary>
        Task<IReadOnlyCollection<CompanyDto>> GetChildCompaniesAsync(string token, Guid parentCompanyGuid);

        /// <summary>
        /// This takes no company identifier, so which company comes back depends only on the token
        /// and the implementation.
        /// </summary>
        Task<CompanyDto> GetTorradorCompanyAsync(string token);


        /// <summary>
        /// The company is looked up by Guid here, while DeactivateCompanyAsync needs an int id, so
        /// a caller holding only one of them cannot use it for both calls.
        /// </summary>
        Task<CompanyDto> GetCompanyAsync(string token, Guid companyId);

		/// <summary>
		/// The returned Guid is the key that GetCompanyAsync, UpdateLogo, DeleteLogoAsync and the
		/// other company-scoped calls expect.
		/// </summary>
		Task<Guid> CreateCompanyAsync(string token, CompanyDto companyDto);

		/// <summary>
		/// Only a success flag comes back, not the stored company, so a caller that needs the saved
		/// values must read them again with GetCompanyAsync.
		/// </summary>
		Task<bool> UpdateCompanyAsync(string token, CompanyDto companyDto);

        /// <summary>
        /// This is the only company call keyed by an int rather than a Guid, so the caller must
        /// already hold the integer id.
        /// </summary>
        Task<bool> DeactivateCompanyAsync(string token, int companyId);

        /// <summary>
        /// Gets the company logo.
        /// </summary>
        /// <param name="token">Token.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>The company logo.</returns>
        Task<(byte[] streamData, string mimeType)> GetLogo(string token, string fileName);

        /// <summary>
        /// Updates the company logo.
        /// </summary>
        /// <returns>The company logo.</returns>
        /// <param name="token">Token.</param>
        /// <param name="companyId">Company identifier.</param>
        /// <param name="fileStream">File stream.</param>
        Task<string> UpdateLogo(string token, Guid companyId, string fileName, Stream fileStream);

        /// <summary>
        /// Deletes the logo async.
        /// </summary>
        /// <returns>The logo async.</returns>
        /// <param name="token">Token.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<bool> DeleteLogoAsync(string token, Guid companyId);

		/// <summary>
		/// Get companies by module code.
		/// </summary>
		/// <param name="token">Token string.</param>
		/// <param name="moduleCode">Module code.</param>
		/// <returns>The Company Dto list by module code.</returns>
		Task<IReadOnlyCollection<CompanyDto>> GetCompanyListByModuleCodeAsync(string token, string moduleCode);

        /// <summary>
        /// Get which storage are using the company files. Only Azure and S3 are allowed.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <returns>The storage name for files may be "Azure" or "S3".</returns>
        Task<string> GetArtifactStorageAccessAsync(string token);


        /// <summary>
        /// Retrieves a list with the currently registered countries.
        /// </summary>
        Task<IReadOnlyCollection<CountryDto>> GetCountryListAsync(string token);

        /// <summary>
        /// Unlike the other lookups here, states are selected by a string country code rather than
        /// a Guid.
        /// </summary>
        Task<IReadOnlyCollection<StateDto>> GetCountryStateListAsync(string token, string countryCode);

        /// <summary>
        /// Retrieves a list with the currently registered organization units.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<IReadOnlyCollection<OrgUnitDto>> GetOrgUnitListAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves a list with the currently registered organization units.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<IReadOnlyCollection<OrgUnitDto>> GetOrgUnitListForCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves a flat list for all organization units/site areas/sites/levels for the logged user company assigned.
        /// </summary>
        Task<IReadOnlyCollection<OrgUnitHierarchyDto>> GetOrgUnitHierarchyListAsync(string token);

        /// <summary>
        /// Retrieves the org unit information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="orgUnitId">Org unit identifier.</param>
        Task<OrgUnitDto> GetOrgUnitAsync(string token, Guid orgUnitId);

        /// <summary>
        /// Creates the org unit information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateOrgUnitAsync(string token, OrgUnitDto areaDto);

        /// <summary>
        /// Creates the org unit information for company param instead the logged user.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateOrgUnitForCompanyAsync(string token, Guid companyGuid, OrgUnitDto orgUnitDto);

        /// <summary>
        /// Updates the org unit information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateOrgUnitAsync(string token, OrgUnitDto orgUnitDto);

        /// <summary>
        /// Deletes the org unit information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="orgUnitId">Org unit identifier.</param>
        Task<bool> DeleteOrgUnitAsync(string token, Guid orgUnitId);

        /// <summary>
        /// Return the top org unit for a company.
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="companyGuid">Company unique identifier.</param>
        Task< OrgUnitFullDto> GetTopOrgUnitAsync(string token, Guid companyGuid);

        /// <summary>
        /// Retrieves a list with the currently registered organization unit types.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<OrgUnitTypeDto>> GetOrgUnitTypeListAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently registered organization unit types for a company.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyGuid">Company unique identifier.</param>
        Task<IReadOnlyCollection<OrgUnitTypeDto>> GetOrgUnitTypeListAsync(string token, Guid companyGuid);

        /// <summary>
        /// Retrieves the org unit type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="orgUnitTypeId">Org unit type identifier.</param>
        Task<OrgUnitTypeDto> GetOrgUnitTypeAsync(string token, Guid orgUnitTypeId);

        /// <summary>
        /// Creates the org unit type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateOrgUnitTypeAsync(string token, OrgUnitTypeDto orgUnitTypeDto);

        /// <summary>
        /// Updates the org unit type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateOrgUnitTypeAsync(string token, OrgUnitTypeDto orgUnitTypeDto);

        /// <summary>
        /// Deletes the org unit type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="guid">Org unit type identifier.</param>
        Task<bool> DeleteOrgUnitTypeAsync(string token, Guid guid);

        /// <summary>
        /// Retrieves a list with the currently registered areas.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<AreaDto>> GetAreaListAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently registered areas.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<AreaDto>> GetAllAreaListAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently registered areas for the organization unit id.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="orgUnitGuid">Organization unit identifier.</param>
        Task<IReadOnlyCollection<AreaDto>> GetAreaListForOrgUnitAsync(string token, Guid orgUnitGuid);

        /// <summary>
        /// Retrieves a list with the currently registered areas for the company
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyGuid">Company unique identifier.</param>
        Task<IReadOnlyCollection<AreaDto>> GetAreaListByCompanyGuid(string token, Guid companyGuid);

        /// <summary>
        /// Retrieves the area information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaId">Area identifier.</param>
        Task<AreaDto> GetAreaAsync(string token, Guid areaId);

        /// <summary>
        /// Creates the area information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateAreaAsync(string token, AreaDto areaDto);

        /// <summary>
        /// Creates a new area for the company specified as parameter. Ignore the logged user company.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateAreaForCompanyAsync(string token, Guid companyGuid, AreaDto areaDto);

        /// <summary>
        /// Updates the area information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateAreaAsync(string token, AreaDto areaDto);

        /// <summary>
        /// Deletes the area information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaId">Area identifier.</param>
        Task<bool> DeleteAreaAsync(string token, Guid areaId);
       
        /// <summary>
        /// The name has no Async suffix, but the method still returns a Task and must be awaited.
        /// It takes no company argument.
        /// </summary>
        Task<IReadOnlyCollection<TimeZoneDto>> GetTimeZones(string token);

        /// <summary>
        /// This returns IEnumerable, unlike GetAllAreaListAsync, which returns IReadOnlyCollection
        /// for the same token-only call. The type promises no Count, so materialise the result once
        /// if it will be enumerated more than once.
        /// </summary>
        Task<IEnumerable<AreaDto>> GetAllAreasAsync(string token);

        /// <summary>
        /// Retrieves the area information by its name.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaSearchCriteria">Area Search criteria.</param>
        Task<AreaDto> GetAreaByNameAsync(string token, AreaSearchCriteriaDto areaSearchCriteria);

        /// <summary>
        /// Retrieves a list with the currently registered area types.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<AreaTypeDto>> GetAreaTypeListAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves the area type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company id.</param>
        Task<IReadOnlyCollection<AreaTypeDto>> GetAreaTypeListWithCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves the area type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaTypeId">Area type identifier.</param>
        Task<AreaTypeDto> GetAreaTypeAsync(string token, Guid areaTypeId);

        /// <summary>
        /// Creates the area type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateAreaTypeAsync(string token, AreaTypeDto areaTypeDto);

        /// <summary>
        /// Updates the area type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateAreaTypeAsync(string token, AreaTypeDto areaTypeDto);

        /// <summary>
        /// Deletes the area type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaTypeId">Area type identifier.</param>
        Task<bool> DeleteAreaTypeAsync(string token, Guid areaTypeId);

        /// <summary>
        /// Retrieves a list with the currently registered locations.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<IReadOnlyCollection<LocationDto>> GetLocationListAsync(string token, Guid companyId);
        
        /// <summary>
        /// Retrieves a list with the currently registered locations for a company id.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<IEnumerable<LocationDto>> GetLocationListForCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves the location information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="locationId">Location identifier.</param>
        Task<LocationDto> GetLocationAsync(string token, Guid locationId);

        /// <summary>
        /// Creates the location information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateLocationAsync(string token, LocationDto locationDto);

        /// <summary>
        /// Create location element for specified company instead the logged user.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateLocationForCompanyAsync(string token, Guid companyGuid, LocationDto locationDto);

        /// <summary>
        /// Updates the location information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateLocationAsync(string token, LocationDto locationDto);

        /// <summary>
        /// Deletes the location information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="locationId">Location identifier.</param>
        Task<bool> DeleteLocationAsync(string token, Guid locationId);

        /// <summary>
        /// Retrieves a list with the currently registered location types.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<LocationTypeDto>> GetLocationTypeListAsync(string token, Guid companyId);

        /// <summary>
        /// Retrieves the location type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="locationTypeId">Location type identifier.</param>
        Task<LocationTypeDto> GetLocationTypeAsync(string token, Guid locationTypeId);

        /// <summary>
        /// Creates the location type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateLocationTypeAsync(string token, LocationTypeDto locationTypeDto);

        /// <summary>
        /// Updates the location type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateLocationTypeAsync(string token, LocationTypeDto locationTypeDto);

        /// <summary>
        /// Deletes the location type information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="locationTypeId">Location type identifier.</param>
        Task<bool> DeleteLocationTypeAsync(string token, Guid locationTypeId);

        /// <summary>
        /// Retrieves an ordered list with the configured organizational hierarchy.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyAsync(string token);
        
        /// <summary>
        /// Retrieves an ordered list with the configured organizational hierarchy for a company id.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyId">Company identifier.</param>
        Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyForCompanyAsync(string token, Guid companyId);

        /// <summary>
        /// Updates the sites hierarchy structure based on the supplied information.
        /// </summary>
        Task<bool> UpdateSiteHierarchyForCompanyAsync(string token, Guid companyId, IEnumerable<SiteElementDto> siteElementDtos);

        /// <summary>
        /// Updates the sites hierarchy structure based on the supplied information.
        /// </summary>
        Task<bool> UpdateSiteHierarchyAsync(string token, IEnumerable<SiteElementDto> siteElementDtos);

        /// <summary>
        /// Retrieves a list with the currently registered first level elements for the site hierarchy.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyTopLevelElementListAsync(string token);

        /// <summary>
        /// Retrieves a list with all the elements in the site hierarchy.
        /// </summary>
        /// <returns>List flattened elements</returns>
        Task<IReadOnlyCollection<SiteElementDto>> GetSiteHierarchyFlattenedElementListAsync(string token, Guid? companyId = null);

        /// <summary>
        /// Retrieves the site hierarchy element information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="elementId">Hierarchy element identifier.</param>
        Task<SiteElementDto> GetSiteElementAsync(string token, Guid elementId);

        /// <summary>
        /// Creates the site hierarchy element information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="elementDto">Element dto instance.</param>
        Task<Guid> CreateSiteElementAsync(string token, SiteElementDto elementDto);

        /// <summary>
        /// Updates the site hierarchy element information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="elementDto">Element dto instance.</param>
        Task<Guid> UpdateSiteElementAsync(string token, SiteElementDto elementDto);

        /// <summary>
        /// Deletes the site hierarchy element information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="elementId">Hierarchy element id.</param>
        Task<bool> DeleteSiteElementAsync(string token, Guid elementId);

        /// <summary>
        /// Retrieves a list with the currently registered beacons.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<BeaconDto>> GetBeaconListAsync(string token);

        /// <summary>
        /// Retrieves a list with the beacons related to area.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="areaGuid">Area guid.</param>
        Task<IReadOnlyCollection<BeaconDto>> GetBeaconListForAreaAsync(string token, Guid areaGuid);

        /// <summary>
        /// Retrieves the beacon information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="beaconId">Beacon identifier.</param>
        Task<BeaconDto> GetBeaconAsync(string token, Guid beaconId);

        /// <summary>
        /// Creates the beacon information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateBeaconAsync(string token, BeaconDto beaconDto);

        /// <summary>
        /// Updates the beacon information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateBeaconAsync(string token, BeaconDto beaconDto);

        /// <summary>
        /// Deletes the beacon information.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="beaconId">Beacon identifier.</param>
        Task<bool> DeleteBeaconAsync(string token, Guid beaconId);

        /// <summary>
        /// Beacon server synchronization process. The application will call this method when the Beacon will start
        /// or reconnect to notify backend of the activation process.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="beaconDto">Beacon dto instance.</param>
        Task<bool> UpdateBeaconConnectionAsync(string token, BeaconDto beaconDto);

        /// <summary>
        /// Retrieves a list with the currently registered tags.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<AreaTagDto>> GetTagsListAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently tag types.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<TagTypeDto>> GetTagTypesListAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently registered tags for an specific area.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<AreaTagDto>> GetTagsForAreaListAsync(string token, Guid areaId);

        /// <summary>
        /// Creates the area tag information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<Guid> CreateAreaTagAsync(string token, AreaTagDto areaTagDto);

        /// <summary>
        /// Updates the area tag information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> UpdateAreaTagAsync(string token, AreaTagDto areaTagDto);

        /// <summary>
        /// Deletes the area tag information.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<bool> DeleteAreaTagAsync(string token, Guid elementId);

        /// <summary>
        /// Retrieves the company changes since the supplied timestamp.
        /// </summary>
        Task<CompanyChangedListDto> GetCompanyChangedList(string token, long lastSyncDateTicks);

        /// <summary>
        /// Get configuration for the company.
        /// </summary>
        Task<CompanyConfigDto> GetCompanyConfigurationAsync(string token, string companyGuid);

        /// <summary>
        /// Set configuration for the company.
        /// </summary>
        Task<bool> UpdateCompanyConfigurationAsync(string token, CompanyConfigDto companyDto);

        /// <summary>
        /// Get company configuration of all companies.
        /// </summary>
        /// <param name="token">Session token.</param>
        Task<IReadOnlyCollection<CompanyConfigDto>> GetAllCompanyConfigurationsAsync(string token);

        /// <summary>
        /// Retrieves a list with the currently registered network areas available for the supplied company guid.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="companyGuid">Company unique identifer.</param>
        Task<IEnumerable<ConnectedAreaDto>> GetConnectedAreaListForCompanyAsync(string token, Guid companyGuid);

        /// <summary>
        /// Retrieves a list with the currently registered network areas available for the supplied guid.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="id">Network area unique identifer.</param>
        Task<ConnectedAreaDto> GetConnectedAreaAsync(string token, Guid id);

        /// <summary>
        /// Retrieves a network area information for the namespace specified.
        /// </summary>
        /// <param name="token">Token string.</param>
        /// <param name="beaconNamespace">Beacon Namespace.</param>
        /// <param name="companyGuid">Company unique identifer.</param>
        Task<ConnectedAreaDto> GetConnectedAreaByNamespaceAsync(string token, string beaconNamespace, Guid companyGuid);

        /// <summary>
        /// Retrieves a list with the currently recognised hierarchy element statuses.
        /// </summary>
        /// <param name="token">Token string.</param>
        Task<IReadOnlyCollection<HierarchyElementStatusDto>> GetHierarchyElementStatusListAsync(string token);

        /// <summary>
        /// Updates the status of an specific area in the company hierarchy.
        /// </summary>
        Task<bool> UpdateAreaStatusAsync(string token, Guid areaGuid, string status);

        /// <summary>
        /// Updates the status of an specific location in the company hierarchy.
        /// </summary>
        Task<bool> UpdateLocationStatusAsync(string token, Guid locationGuid, string status);

        /// <summary>
        /// Updates the status of an specific org unit in the company hierarchy.
        /// </summary>
        Task<bool> UpdateOrgUnitStatusAsync(string token, Guid orgUnitGuid, string status);

        /// <summary>
        /// Retrieves the current hierarchy metrics 
        /// </summary>
        Task<CompanyHierarchyMetricsDto> GetCompanyHierarchyMetrics(string token);
    }
}
