using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;

namespace IxveRix.Services.Sdk.Interfaces
{
    public interface IProductService : IAlive, ISelfDescribedService
    {
        /// <summary>
        /// Get's the list of all product models.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns>All product models.</returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token);

        /// <summary>
        /// Get's the list of all product models.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns>All product models.</returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, Guid companyGuid);

        /// <summary>
        /// Gets the product model list async.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="productIdList">The product identifier list.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, IReadOnlyCollection<Guid> productIdList);

        /// <summary>
        /// Gets the product model list async.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="productSkuList">The product SKU list.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, IReadOnlyCollection<string> productSkuList);

        /// <summary>
        /// Search product models by attributes.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="criteriaDto">The attribute search criteria.</param>
        /// <returns>The product models that have all the specified attributes.</returns>
        Task<IReadOnlyCollection<ProductModelDto>> SearchProductModelListAsync(string token, AttributeSearchCriteriaDto criteriaDto);

        /// <summary>
        /// Search model by model number under company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companyGuid">The company unique identifier.</param>
        /// <param name="modelNumber">The model number.</param>
        /// <returns></returns>
        Task<ProductModelDto> SearchProductModelByModelNumberAsync(string token, Guid companyGuid, string modelNumber);

        /// <summary>
        /// Gets the list of product models by product type.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="productTypeId">The product type identifier.</param>
        /// <returns>The list of product models under type.</returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListForTypeAsync(string token, int productTypeId);

        /// <summary>
        /// Gets the product model.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelSku">The product model identifier.</param>
        /// <returns>The product model data transfer object.</returns>
        Task<ProductModelDto> GetProductModelAsync(string token, string modelSku);

        /// <summary>
        /// Gets the product model.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelId">The product model identifier.</param>
        /// <returns>The product model data transfer object.</returns>
        Task<ProductModelDto> GetProductModelAsync(string token, Guid modelId);

        /// <summary>
        /// Gets the product model by model number.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelNumber">model number.</param>
        /// <returns>The product model data transfer object.</returns>
        Task<ProductModelDto> GetProductModelByModelNumberAsync(string token, string modelNumber);

        /// <summary>
        /// Creates the product model.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelDto">The product model data transfer object.</param>
        /// <returns>The product model Id</returns>
        Task<Guid> CreateProductModelAsync(string token, ProductModelDto modelDto);

        /// <summary>
        /// Updates the product model.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelDto">The product model data transfer object.</param>
        Task<bool> UpdateProductModelAsync(string token, ProductModelDto modelDto);

        /// <summary>
        /// Delete the product model.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="modelId">The unique identifier for the model to delete.</param>
        Task<bool> DeleteProductModelAsync(string token, Guid modelId);

        /// <summary>
        /// Gets the list of product models owned by the users company.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListForCompanyAsync(string token);

        /// <summary>
        /// Gets the list of product models that can have filters connected.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetConnectableFilterProductModelsAsync(string token);

        /// <summary>
        /// Gets the list of product models that can have sensors connected.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetConnectableProductModelsAsync(string token);

        /// <summary>
        /// Gets the product model list under product type asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="typeId">The type identifier.</param>
        /// <param name="includeInactive">if set to <c>true</c> [include inactive].</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListUnderProductTypeAsync(string token, int typeId, bool includeInactive = false);

        /// <summary>
        /// Gets product model attribute group list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<AttributeGroupViewDto>> GetProductModelAttributeGroupListAsync(string token);

        /// <summary>
        /// Gets product models favorites list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companyGuid">The company guid user belongs to.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetProductModelFavoriteListAsync(string token, Guid companyGuid);

        /// <summary>
        /// Add a product model favorite.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="productModel">Add a product model favorite</param>
        /// <returns></returns>
        Task<bool> CreateProductModelFavoriteAsync(string token, AddProductModelFavoriteDto productModel);

        /// <summary>
        /// Deletes a product model favorite.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="modelId">The system id of the model.</param>
        /// <returns></returns>
        Task<bool> DeleteProductModelFavoriteAsync(string token, Guid modelId);

        /// <summary>
        /// Gets the manufacturer list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ManufacturerDto>> GetManufacturerListAsync(string token);

        /// <summary>
        /// Gets the parent manufacturer list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ManufacturerDto>> GetParentManufacturerListAsync(string token);

        /// <summary>
        /// Gets the manufacturer list for company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="companyGuid">The company unique identifier.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ManufacturerDto>> GetManufacturerListForCompany(string token, Guid companyGuid);

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manufacturerId">The system identifier of the manufacturer.</param>
        /// <returns></returns>
        Task<ManufacturerDto> GetManufacturerAsync(string token, Guid manufacturerId);

        /// <summary>
        /// Creates the manufacturer.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manufacturerDto">The manufacturer data transfer object.</param>
        /// <returns></returns>
        Task<Guid> CreateManufacturerAsync(string token, ManufacturerDto manufacturerDto);

        /// <summary>
        /// Updates the manufacturer.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manufacturerDto">The manufacturer data transfer object.</param>
        /// <returns></returns>
        Task UpdateManufacturerAsync(string token, ManufacturerDto manufacturerDto);

        /// <summary>
        /// Deletes the manufacturer.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manufacturerId">The system identifier of the manufacturer.</param>
        /// <returns></returns>
        Task DeleteManufacturerAsync(string token, Guid manufacturerId);

        /// <summary>
        /// Gets the hearing features list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<HearingFeatureDto[]> GetHearingFeatureListAsync(string token);

        /// <summary>
        /// Gets the hearing feature list for one hearing protector model.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="modelId">The device model identifier.</param>
        /// <returns></returns>
        Task<HearingFeatureDto[]> GetProductModelHearingFeatureListAsync(string token, Guid modelId);

        /// <summary>
        /// Gets the hearing protector list under the user company.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductModelDto>> GetHearingProtectorListAsync(string token);

        /// <summary>
        /// Gets product model property list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="modelId">The system id of the model.</param>
        /// <returns></returns>
        Task<ProductPropertyDto[]> GetProductModelPropertyListAsync(string token, Guid modelId);

        /// <summary>
        /// Creats the product model property asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="propertyDto">Id of the property.</param>
        /// <returns></returns>
        Task<Guid> CreatProductModelPropertyAsync(string token, ProductPropertyDto propertyDto);

        /// <summary>
        /// Updates the product model property asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="propertyDto">Id of the property.</param>
        /// <returns></returns>
        Task UpdateProductModelPropertyAsync(string token, ProductPropertyDto propertyDto);

        /// <summary>
        /// Gets product property type list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductPropertyTypeDto>> GetProductPropertyTypeListAsync(string token);

        /// <summary>
        /// Gets product property by type code asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="typeCode">Code of the property type.</param>
        /// <returns></returns>
        Task<ProductPropertyTypeDto> GetProductPropertyTypeAsync(string token, string typeCode);

        /// <summary>
        /// Gets media artifact list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="modelId">The system id of the model.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ArtifactDto>> GetProductModelArtifactListAsync(string token, Guid modelId);

        /// <summary>
        /// Gets the SAS token to access <see cref="ArtifactDto"/>.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<string> GetArtifactStorageAccessAsync(string token);

        /// <summary>
        /// Gets the URI of blob storage.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<string> GetPortalBlobUriAsync(string token);

        /// <summary>
        /// Deletes the product model media artifact.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="artifactId">The identifier of the artifact</param>
        /// <returns></returns>
        Task<bool> DeleteProductModelArtifactAsync(string token, int artifactId);

        /// <summary>
        /// Gets the product model media artifact.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="artifactId">The unique identifier of the artifact</param>
        /// <returns></returns>
        Task<ArtifactDto> GetProductModelArtifactAsync(string token, int artifactId);

        /// <summary>
        /// Creates the product model artifact.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="artifactDto">The artifact data transfer object.</param>
        /// <returns></returns>
        Task<int> CreateProductModelArtifactAsync(string token, ArtifactDto artifactDto);

        /// <summary>
        /// Updates product model artifact.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="artifactDto">The artifact data transfer object.</param>
        /// <returns></returns>
        Task<bool> UpdateProductModelArtifactAsync(string token, ArtifactDto artifactDto);

        /// <summary>
        /// Gets product model artifact by it's guid.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="artifactGuid">The GUID of the music artifact.</param>
        /// <returns></returns>
        Task<ArtifactDto> GetProductModelArtifactByGuidAsync(string token, Guid artifactGuid);

        /// <summary>
        /// Gets the list of file types accepted as media artifacts.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<string> GetAcceptedArtifactTypesAsync(string token);

        /// <summary>
        /// Gets the list of accepted image artifact file types.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        Task<string> GetAcceptedImageArtifactTypesAsync(string token);

        /// <summary>
        /// Gets product models attribute list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="modelId">The system id of the model.</param>
        /// <param name="attributeTypeId"><see cref="AttributeTypeDto"/></param>
        /// <returns></returns>
        Task<AttributeDto[]> GetProductModelAttributeListAsync(string token, Guid modelId, int? attributeTypeId = null);

        /// <summary>
        /// Gets attribute type by code.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="attributeTypeCode">The code of the attribute type. E.g. ACC</param>
        /// <returns></returns>
        Task<AttributeTypeDto> GetAttributeTypeByCodeAsync(string token, string attributeTypeCode);

        /// <summary>
        /// Adds a model attribute.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="attributeDto">The attribute data transfer object.</param>
        /// <returns></returns>
        Task<Guid> CreateProductModelAttributeAsync(string token, AttributeDto attributeDto);

        /// <summary>
        /// Deletes a model attribute.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="attributeId">The identifier of the attribute.</param>
        /// <returns></returns>
        Task DeleteProductModelAttributeAsync(string token, Guid attributeId);

        /// <summary>
        /// updates the hearing protector's image async.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="protectorId">The protector id.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="imageStream">The image stream.</param>
        /// <returns></returns>
        Task UpdateProductImage(string token, Guid protectorId, string fileName, Stream imageStream, Dictionary<string, string> artifactContent = null, string contentType = null);

        /// <summary>
        /// Gets the product model media artifact content.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="filename">The file name of the artifact</param>
        /// <returns></returns>
        Task<(byte[], string)> GetProductModelArtifactContentAsync(string token, string filename);

        /// <summary>
        /// Gets all product types.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns></returns>
        Task<IReadOnlyCollection<ProductTypeDto>> GetProductTypeListAsync(string token);

        Task<IReadOnlyCollection<ProductTypeDto>> GetProductTypeListAsync(string token, string languageCultureCode);

        Task<IReadOnlyCollection<ProductTypeMobileDto>> GetProductTypesChangedSinceLastSyncAsync(string token, DateTime lastSyncDate);
        Task<IReadOnlyCollection<ProductTypeDto>> GetGetProductTypesWithModelsAsync(string token);

        Task<IEnumerable<ProductTypeDto>> GetProductTypesWithCodesAsync(string token);

        Task<IEnumerable<ProductTypeDto>> GetProductTypesByCodeAsync(string token, string code);

        /// <summary>
        /// Gets the list of all firmware updates and their data transfer object.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <returns>All firmware update dtos.</returns>
        Task<IEnumerable<FirmwareUpdateDto>> GetFirmwareUpdateListAsync(string token);
        
        /// <summary>
        /// Updates the firmware status for a user and device combo in the database.  Also finds the most recent firmware associated with the device and user to compare statuses.
        /// </summary>
        /// <param name="token">The authentication token.</param>
        /// <param name="firmwareUpdate">The firmware update to be changed.</param>
        /// <returns>True if the update succeeded, false if it failed.</returns>
        Task<bool> UpdateFirmwareAsync(string token, FirmwareUpdateDto firmwareUpdate);

        Task<FirmwareUpdateDto> GetFirmwareUpdateAsync(string token, int firmwareUpdateId);

        Task<FirmwareUpdateStatusDto> GetFirmwareUpdateStatusAsync(string token, string deviceUuid, string userGuid, string equipmentUuid, int firmwareUpdateId);

        Task<Guid> AddFirmwareUpdateStatusAsync(string token, FirmwareUpdateStatusInputDto firmwareUpdateStatusInput);

        Task<bool> UpdateFirmwareUpdateStatusAsync(string token, FirmwareUpdateStatusInputDto firmwareUpdateStatusInput);

        #region datasync
        
        /// <summary>
        /// Gets the list of Product Model changes (removed and updated) since the provided date.
        /// </summary>
        Task<ProductChangedListDto> GetProductChangedList(string token, long lastSyncDateTicks);
        
        #endregion
    }
}
