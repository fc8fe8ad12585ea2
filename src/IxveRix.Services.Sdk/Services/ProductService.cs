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
    /// Each method maps to one relative endpoint and passes the token through. Many reads use POST
    /// even with no body, so each verb must match the server route rather than whether data
    /// changes; changing a verb breaks the call.
    /// </summary>
    public sealed class ProductService : AliveService, IProductService
    {
        public ProductService(string baseUrl) : base(baseUrl)
        {
        }

        public ProductService(IWebApiClient apiClient) : base(apiClient)
        {
        }

        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token)
        {
            // POST with no body, as the route expects; the next overload puts the company Guid in
            // the path instead.
            const string relativeServiceApiUrl = "ProductModelList";
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: relativeServiceApiUrl,
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, Guid companyGuid)
        {
            // A Guid interpolates in its default hyphenated "D" form, 32 hex digits grouped
            // 8-4-4-4-12.
            var uri = $"ProductModelList/{companyGuid}";
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: uri,
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListForTypeAsync(string token, int productTypeId)
        {
            var uri = $"ProductModelListForProductType/{productTypeId}";
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: uri,
                httpMethod: HttpMethod.Post,
                token: token);
        }


        /// <summary>
        /// Gets a list of product model by product skus.
        /// </summary>
        /// <param name="token">Auth0 token</param>
        /// <param name="productSkuList"> List of product skus.</param>
        /// <returns>Collection of ProductModelDTO.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, IReadOnlyCollection<string> productSkuList)
        {
            // The SKU collection travels as the request body, so a list of any length fits in one
            // call.
            const string relativeServiceApiUrl =
                "ProductModelListByProductModels";
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: relativeServiceApiUrl,
                httpMethod: HttpMethod.Post,
                token: token, content: productSkuList);
        }



        /// <summary>
        /// Search product model list on provided criterias
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="criteriaDto">Product Search Dto</param>
        public Task<IReadOnlyCollection<ProductModelDto>> SearchProductModelListAsync(string token,
            AttributeSearchCriteriaDto criteriaDto)
        {
            const string relativeServiceApiUrl = "ProductModelSearch";
            // since we're using POST so that we can pass a message body, NOT for updating any 
            // data -> execute the HTTP method POST with the passed message body for the given criteria
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: relativeServiceApiUrl,
                httpMethod: HttpMethod.Post,
                token: token, content: criteriaDto);
        }

        /// <summary>
        /// Searches for a product having the supplied model number
        /// </summary>
        /// <param name="companyGuid">Company guid associated with the device</param>
        /// <param name="modelNumber">ModelNumber is the friendly name of the product with which it is displayed in device (smartphone) and web application</param>
        /// <returns>Product whose model number matches modelNumber</returns>
        public Task<ProductModelDto> SearchProductModelByModelNumberAsync(string token, Guid companyGuid, string modelNumber)
        {
            // Both values go into the path as given. modelNumber is not escaped, so it must not
            // hold '/', '?' or '#', since these would change the route.
            var uri = $"ProductModelByModelNumber/{companyGuid}/{modelNumber}";
            return SendRequestAsync<ProductModelDto>(requestUri: uri,
                httpMethod: HttpMethod.Get,
                token: token);
        }

        /// <summary>
        /// Gets all the product property types
        /// </summary>
        /// <param name="token">Auth0 authentication token</param>
        /// <returns>All product property types</returns>
        public Task<IReadOnlyCollection<ProductPropertyTypeDto>> GetProductPropertyTypeListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductPropertyTypeDto>>(requestUri: "ProductPropertyTypeList",
                httpMethod: HttpMethod.Post,
                token: token);
        }


        public Task<ProductModelDto> GetProductModelAsync(string token, string modelSku)
        {
            // The SKU is appended unescaped. The same "ProductModel/{x}" route is also built from
            // a Guid and from a model number below, so the server alone decides how the segment is
            // read.
            string relativeServiceApiUrl = "ProductModel/" + modelSku;
            return SendRequestAsync<ProductModelDto>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Get, token: token);
        }

        public Task<ProductModelDto> GetProductModelAsync(string token, Guid modelId)
        {
            string relativeServiceApiUrl = $"ProductModel/{modelId}";
            return SendRequestAsync<ProductModelDto>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Get, token: token);
        }

        /// <summary>
        /// Searches for a product having the supplied model number
        /// </summary>
        /// <param name="modelNumber">ModelNumber is the friendly name of the product with which it is displayed in device (smartphone) and web application</param>
        /// <returns>Product whose model number matches modelNumber</returns>
        public Task<ProductModelDto> GetProductModelByModelNumberAsync(string token, string modelNumber)
        {
            // Builds exactly the URI of GetProductModelAsync(token, modelSku); the two methods
            // differ only in name.
            string relativeServiceApiUrl = "ProductModel/" + modelNumber;
            return SendRequestAsync<ProductModelDto>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Get, token: token);
        }

        /// <summary>
        /// Gets the list of products whose guids are supplied within productIdList
        /// </summary>
        /// <param name="productIdList">list of guids to query the products</param>
        /// <returns>List of products whose guids are present in productIDList</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListAsync(string token, IReadOnlyCollection<Guid> productIdList)
        {
            var relativeServiceApiUrl =
                "ProductModelListByProductModelGuids";
            // An array is passed through uncopied, and any other collection is copied to an array
            // first. A null list reaches ToArray and throws ArgumentNullException before any
            // request is sent.
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: relativeServiceApiUrl,
                httpMethod: HttpMethod.Post,
                token: token,
                content: productIdList as Guid[] ?? productIdList.ToArray());
        }

        /// <summary>
        /// Creates a new product model
        /// </summary>
        /// <param name="token">authentication token</param>
        /// <param name="modelDto">Product model that needs to be created</param>
        public Task<Guid> CreateProductModelAsync(string token, ProductModelDto modelDto)
        {
            return SendRequestAsync<Guid>(requestUri: "ProductModel",
                httpMethod: HttpMethod.Post, token: token, content: modelDto);
        }


        /// <summary>
        /// Updates a existing product model
        /// </summary>
        /// <param name="token">authentication token</param>
        /// <param name="modelDto">Product model that needs to be updated</param>
        public Task<bool> UpdateProductModelAsync(string token, ProductModelDto modelDto)
        {
            // The PUT has no id in the path, so the server finds the model to update from the
            // body.
            return SendRequestAsync<bool>(requestUri: "ProductModel",
                httpMethod: HttpMethod.Put, token: token, content: modelDto);
        }


        /// <summary>
        /// Deletes a product having the matching ModelId
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="modelId">Product model Id which needs to be deleted</param>
        /// <remarks>returns true if row is deleted otherwise, returns false</remarks>
        public Task<bool> DeleteProductModelAsync(string token, Guid modelId)
        {
            var relativeServiceApiUrl = $"ProductModel/{modelId}";

            return SendRequestAsync<bool>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Delete, token: token);
        }

        /// <summary>
        ///  Gets a list of all products for the current company
        /// </summary>
        /// <param name="token">Auth0 authentication token</param>
        /// <returns>Collection of ProductModelDto.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListForCompanyAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: "ProductModelListForCompany",
                httpMethod: HttpMethod.Post, token: token);
        }

        /// <summary>
        /// Gets a list of all products that are considered Filters
        /// </summary>
        /// <param name="token">Auth0 authentication token</param>
        /// <returns>Collection of ProductModelDto.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetConnectableFilterProductModelsAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: "ConnectableFilterProductModels",
                httpMethod: HttpMethod.Post, token: token);
        }

        /// <summary>
        /// Gets a list of all products that can be connected to a device such as a smartphone
        /// </summary>
        /// <param name="token">Auth0 authentication token</param>
        /// <returns>Collection of ProductModelDto.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetConnectableProductModelsAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: "ConnectableProductModels",
                httpMethod: HttpMethod.Post, token: token);
        }

        /// <summary>
        /// Gets a list of products with the same product type as 
        /// the given typeId and its children
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="typeId">Product Type Id</param>
        /// <param name="includeInactive">If true, then even inactive products will be returned</param>
        /// <returns>Collection of ProductModelDto.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelListUnderProductTypeAsync(string token, int typeId, bool includeInactive = false)
        {
            // A bool interpolates as "True" or "False". For example, typeId 5 with the default
            // gives "ProductModelListUnderProductType/5/False".
            var uri = $"ProductModelListUnderProductType/{typeId}/{includeInactive}";
            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: uri, httpMethod: HttpMethod.Post, token: token);
        }


        /// <summary>
        /// Get the attribute group list on which the company filters for.
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <returns>AttributeGroupViewDto</returns>
        public Task<IReadOnlyCollection<AttributeGroupViewDto>> GetProductModelAttributeGroupListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<AttributeGroupViewDto>>(requestUri: "ProductModelAttributeGroups",
                httpMethod: HttpMethod.Post, token: token);
        }

        /// <summary>
        /// Gets a list of favorite product models (based on authenticated user)
        /// </summary>
        /// <param name="token">Auth0 authentication token</param>
        /// <returns>Collection of ProductModelDto.</returns>
        public Task<IReadOnlyCollection<ProductModelDto>> GetProductModelFavoriteListAsync(string token, Guid companyGuid)
        {
            // Only the company goes in the path; the user is taken from the token.
            var uri = $"ProductModelFavoriteList/{companyGuid}";

            return SendRequestAsync<IReadOnlyCollection<ProductModelDto>>(requestUri: uri, httpMethod: HttpMethod.Get, token: token);
        }

        /// <summary>
        /// Removes a favorite model based on the authenticated user and modelId to update.
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <returns>True will be returned if the delete is successful and false will be returned if the authenticated user and/or supplied modelId is not found</returns>
        public Task<bool> DeleteProductModelFavoriteAsync(string token, Guid modelId)
        {
            var uri = $"ProductModelFavorite/{modelId}";

            return SendRequestAsync<bool>(requestUri: uri, httpMethod: HttpMethod.Delete, token: token);
        }

        /// <summary>
        /// Creates a new favorite model
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <returns>Will create the favorite model based on the authenticated user and model Id passed.  A true response will be returned if the create is successful and false if the user and/or company is not found or is missing base rate card</returns>
        public Task<bool> CreateProductModelFavoriteAsync(string token, AddProductModelFavoriteDto productModel)
        {
            const string relativeServiceApiUrl = "ProductModelFavorite";
            return SendRequestAsync<bool>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Post, token: token, content: productModel);
        }

        /// <summary>
        /// Collects the hearing protector type and all its descendant types, then returns the
        /// models of any of them. This costs two requests: the type list, then the search.
        /// </summary>
        public async Task<IReadOnlyCollection<ProductModelDto>> GetHearingProtectorListAsync(string token)
        {
            var productTypes = await GetProductTypeListAsync(token: token);
            // Single throws InvalidOperationException when no type has the hearing protector code,
            // or more than one does. The call then fails instead of searching from an empty or
            // ambiguous root.
            var basicProtectorType = productTypes.Single(x => x.Code == IxveRixCodes.ProductTypes.HearingProtector);

            var result = new List<ProductTypeDto> { basicProtectorType };
            // result.Count is read on every pass, so children appended inside the loop are visited
            // too, walking the tree level by level. With root A (id 1), B (parent 1) and C (parent
            // B), result ends as [A, B, C]. Parent links must not form a cycle, or the list grows
            // without end.
            for (int i = 0; i < result.Count; ++i)
            {
                var parentType = result[i];
                // Types with a blank Code are skipped. Their descendants are skipped too, since
                // those types never enter result to be visited.
                var childrenList = productTypes.Where(x =>
                    (!string.IsNullOrWhiteSpace(x.Code)) && (x.ParentProductTypeId == parentType.ProductTypeId));
                result.AddRange(collection: childrenList);
            }

            // Adds one EqualTo condition per collected type and joins them as OR conditions, so a
            // model of any listed type matches.
            var protectorSearchCriteria = result.Select(selector: protectorType => new AttributeSearchConditionDto
            {
                ProductTypeCode = protectorType.Code,
                OperatorCode = IxveRixCodes.OperatorCode.EqualTo
            }).ToArray();
            var criteriaDto = new AttributeSearchCriteriaDto
            {
                OrConditions = protectorSearchCriteria
            };

            return await SearchProductModelListAsync(token: token, criteriaDto: criteriaDto);
        }

        public Task<ProductPropertyTypeDto> GetProductPropertyTypeAsync(string token, string typeCode)
        {
            var relativeServiceApiUrl = "ProductPropertyType/" + typeCode;

            return SendRequestAsync<ProductPropertyTypeDto>(requestUri: relativeServiceApiUrl, httpMethod: HttpMethod.Get, token: token);
        }

        public Task<ProductPropertyDto[]> GetProductModelPropertyListAsync(string token, Guid modelId)
        {
            var uri = $"ProductModelProperties/{modelId}";

            // POST with no body, though it only reads.
            return SendRequestAsync<ProductPropertyDto[]>(requestUri: uri, httpMethod: HttpMethod.Post, token: token);
        }

        public Task<IReadOnlyCollection<ManufacturerDto>> GetManufacturerListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ManufacturerDto>>(requestUri: "ManufacturerList",
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<IReadOnlyCollection<ManufacturerDto>> GetManufacturerListForCompany(string token, Guid companyGuid)
        {
            var uri = $"ManufacturerListForCompany/{companyGuid}";

            return SendRequestAsync<IReadOnlyCollection<ManufacturerDto>>(requestUri: uri,
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<IReadOnlyCollection<ManufacturerDto>> GetParentManufacturerListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ManufacturerDto>>(requestUri: "ParentManufacturerList",
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<ManufacturerDto> GetManufacturerAsync(string token, Guid manufacturerId)
        {
            var uri = $"Manufacturer/{manufacturerId}";
            return SendRequestAsync<ManufacturerDto>(requestUri: uri, httpMethod: HttpMethod.Get, token: token);
        }


        public Task<HearingFeatureDto[]> GetHearingFeatureListAsync(string token)
        {
            return SendRequestAsync<HearingFeatureDto[]>(requestUri: "HearingFeatureList",
                httpMethod: HttpMethod.Post, token: token);
        }

        public Task<HearingFeatureDto[]> GetProductModelHearingFeatureListAsync(string token, Guid modelId)
        {
            var uri = $"HearingFeaturesForModel/{modelId}";

            return SendRequestAsync<HearingFeatureDto[]>(requestUri: uri, httpMethod: HttpMethod.Post, token: token);
        }

        public Task<AttributeDto[]> GetProductModelAttributeListAsync(string token, Guid modelId, int? attributeTypeId = null)
        {
            // With attributeTypeId the route gains a second segment. Without it, all attributes of
            // the model are requested.
            var uri =
                attributeTypeId.HasValue ?
                    $"AttributesForProductModelAndType/{modelId}/{attributeTypeId}" :
                    $"AttributesForProductModel/{modelId}";

            return SendRequestAsync<AttributeDto[]>(requestUri: uri,
                httpMethod: HttpMethod.Post, token: token);
        }

        public Task<AttributeTypeDto> GetAttributeTypeByCodeAsync(string token, string attributeTypeCode)
        {
            var uri = $"AttributeType/{attributeTypeCode}";

            return SendRequestAsync<AttributeTypeDto>(requestUri: uri, httpMethod: HttpMethod.Get, token: token);
        }

        public Task<IReadOnlyCollection<ArtifactDto>> GetProductModelArtifactListAsync(string token, Guid modelId)
        {
            var uri = $"ArtifactsForProductModel/{modelId}";

            return SendRequestAsync<IReadOnlyCollection<ArtifactDto>>(requestUri: uri,
                httpMethod: HttpMethod.Post, token: token);
        }

        public Task<string> GetArtifactStorageAccessAsync(string token)
        {
            var uri = "ArtifactStorageAccess/productmodel";
            return SendRequestAsync<string>(uri,
                httpMethod: HttpMethod.Get, token: token);
        }

        public Task<string> GetPortalBlobUriAsync(string token)
        {
            // Positional arguments: request URI, method, token, with no body.
            return SendRequestAsync<string>("BlobURI", HttpMethod.Get, token);
        }

        public Task<Guid> CreatProductModelPropertyAsync(string token, ProductPropertyDto propertyDto)
        {
            return SendRequestAsync<Guid>(requestUri: "ProductModelProperty",
                httpMethod: HttpMethod.Post, token: token, content: propertyDto);
        }

        public Task<Guid> CreateManufacturerAsync(string token, ManufacturerDto manufacturerDto)
        {
            return SendRequestAsync<Guid>(requestUri: "Manufacturer",
                httpMethod: HttpMethod.Post, token: token, content: manufacturerDto);
        }

        public Task<Guid> CreateProductModelAttributeAsync(string token, AttributeDto attributeDto)
        {
            return SendRequestAsync<Guid>(requestUri: "ProductModelAttribute",
                httpMethod: HttpMethod.Post, token: token, content: attributeDto);
        }

        public Task UpdateProductModelPropertyAsync(string token, ProductPropertyDto propertyDto)
        {
            // Non-generic overload, so no value is read from the response.
            return SendRequestAsync(requestUri: "ProductModelProperty",
                httpMethod: HttpMethod.Put, token: token, content: propertyDto);
        }

        public Task UpdateManufacturerAsync(string token, ManufacturerDto manufacturerDto)
        {
            return SendRequestAsync(requestUri: "Manufacturer",
                httpMethod: HttpMethod.Put, token: token, content: manufacturerDto);
        }

        public Task DeleteManufacturerAsync(string token, Guid manufacturerId)
        {
            var uri = $"Manufacturer/{manufacturerId}";

            return SendRequestAsync(requestUri: uri, httpMethod: HttpMethod.Delete, token: token);
        }

        public Task DeleteProductModelAttributeAsync(string token, Guid attributeId)
        {
            var uri = $"ProductModelAttribute/{attributeId}";
            return SendRequestAsync(requestUri: uri, httpMethod: HttpMethod.Delete, token: token);
        }

        public Task UpdateProductImage(string token, Guid protectorId, string fileName, Stream imageStream,
            Dictionary<string, string> artifactContent = null, string contentType = null)
        {
            // The defaults apply only when artifactContent is null. A caller dictionary, even an
            // empty one, is sent as is with nothing merged in, and then protectorId is not used at
            // all. In the defaults, true.ToString() sends "True" and the Guid goes in "D" form.
            var artifactValues = artifactContent ?? new Dictionary<string, string>
            {
                {"EntityTableId", 1.ToString()},
                {"EntityPkKey", protectorId.ToString()},
                {"Notes", fileName},
                {"PrimaryDisplay", true.ToString()}
            };

            return SendFileRequestAsync<string>(
                "fileupload",
                HttpMethod.Post,
                token,
                fileName,
                contentType,
                imageStream,
                artifactValues
            );
        }

        public Task<(byte[], string)> GetProductModelArtifactContentAsync(string token, string filename)
        {
            // uri takes one more / than any other call to production service because the filename is really a path qualifier that
            // will be useful when downloading content from blob store.
            var uri = $"ProductModelArtifactContent/{filename}/";
            return GetArtifactContentAsync(uri, HttpMethod.Get, token);
        }


        /// <summary>
        /// Integer artifact ids and artifact Guids share the "Artifact/{x}" route; the server tells
        /// them apart by the segment's format.
        /// </summary>
        public Task<bool> DeleteProductModelArtifactAsync(string token, int artifactId)
        {
            var uri = $"Artifact/{artifactId}";
            return SendRequestAsync<bool>(uri, httpMethod: HttpMethod.Delete, token: token);
        }

        public Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
        {
            return SendRequestAsync<ServiceDescriptionDto>(requestUri: "whoami", httpMethod: HttpMethod.Get, token: token);
        }

        public Task<IReadOnlyCollection<ProductTypeDto>> GetProductTypeListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductTypeDto>>(
                requestUri: "ProductTypeList",
                httpMethod: HttpMethod.Post,
                token: token);
        }

        /// <summary>
        /// Same endpoint as the overload above, which sends no body; here the culture code travels
        /// in the body.
        /// </summary>
        public Task<IReadOnlyCollection<ProductTypeDto>> GetProductTypeListAsync(string token, string languageCultureCode)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductTypeDto>>(
                requestUri: "ProductTypeList",
                httpMethod: HttpMethod.Post,
                token: token,
                content: new { LanguageCultureCode = languageCultureCode });
        }


        public Task<IReadOnlyCollection<ProductTypeMobileDto>> GetProductTypesChangedSinceLastSyncAsync(
            string token,
            DateTime lastSyncDate)
        {
            // "O" is the round-trip format. It writes seven fractional digits, then "Z" for a UTC
            // value, an offset for a local one, and no suffix for an unspecified Kind. The server
            // therefore sees whatever Kind the caller passed.
            var lastSyncDateQuery = new
            {
                LastSyncDate = lastSyncDate.ToString("O")
            };

            return SendRequestAsync<IReadOnlyCollection<ProductTypeMobileDto>>(
                requestUri: "ChangedProductTypes",
                httpMethod: HttpMethod.Post,
                token: token,
                content: lastSyncDateQuery
            );
        }

        public Task<IReadOnlyCollection<ProductTypeDto>> GetGetProductTypesWithModelsAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<ProductTypeDto>>("GetProductTypesWithModels", HttpMethod.Post, token);
        }

        public Task<ArtifactDto> GetProductModelArtifactAsync(string token, int artifactId)
        {
            var uri = $"Artifact/{artifactId}";

            return SendRequestAsync<ArtifactDto>(requestUri: uri, httpMethod: HttpMethod.Get, token: token);
        }

        public Task<int> CreateProductModelArtifactAsync(string token, ArtifactDto artifactDto)
        {
            return SendRequestAsync<int>("Artifact", httpMethod: HttpMethod.Post, token: token, content: artifactDto);
        }

        public Task<bool> UpdateProductModelArtifactAsync(string token, ArtifactDto artifactDto)
        {
            return SendRequestAsync<bool>("Artifact", httpMethod: HttpMethod.Put, token: token, content: artifactDto);
        }

        public Task<ArtifactDto> GetProductModelArtifactByGuidAsync(string token, Guid artifactGuid)
        {
            return SendRequestAsync<ArtifactDto>($"Artifact/{artifactGuid}",
                httpMethod: HttpMethod.Get,
                token: token);
        }

        public Task<string> GetAcceptedArtifactTypesAsync(string token)
        {
            return SendRequestAsync<string>("AcceptedArtifactType", httpMethod: HttpMethod.Post, token: token);
        }

        public Task<string> GetAcceptedImageArtifactTypesAsync(string token)
        {
            return SendRequestAsync<string>("AcceptedImageArtifactType", httpMethod: HttpMethod.Post, token: token);
        }

        public Task<IEnumerable<ProductTypeDto>> GetProductTypesWithCodesAsync(string token)
        {
            return SendRequestAsync<IEnumerable<ProductTypeDto>>("ProductTypesWithCodes",
                httpMethod: HttpMethod.Post,
                token: token);
        }

        public Task<IEnumerable<ProductTypeDto>> GetProductTypesByCodeAsync(string token, string code)
        {
            return SendRequestAsync<IEnumerable<ProductTypeDto>>($"ProductTypeByCode/{code}",
                httpMethod: HttpMethod.Get,
                token: token);
        }

        /// <summary>
        /// Returns list of available Firmware Updates.
        /// </summary>
        public Task<IEnumerable<FirmwareUpdateDto>> GetFirmwareUpdateListAsync(string token)
        {
            const string apiUri = "FirmwareUpdateList";
            return SendRequestAsync<IEnumerable<FirmwareUpdateDto>>(apiUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// Updates Firmware.
        /// </summary>
        public Task<bool> UpdateFirmwareAsync(string token, FirmwareUpdateDto firmwareUpdate)
        {
            return SendRequestAsync<bool>("FirmwareUpdate", HttpMethod.Put, token, firmwareUpdate);
        }

        /// <summary>
        /// Returns the Firmware Update needed for the device.
        /// </summary>
        public Task<FirmwareUpdateDto> GetFirmwareUpdateAsync(string token, int firmwareUpdateId)
        {
            return SendRequestAsync<FirmwareUpdateDto>($"FirmwareUpdate/{firmwareUpdateId}", HttpMethod.Get, token);
        }

        public Task<FirmwareUpdateStatusDto> GetFirmwareUpdateStatusAsync(string token, string deviceUuid, string userGuid, string equipmentUuid,
                                                                          int firmwareUpdateId)
        {
            // The strings go into the path unescaped. A null or empty one leaves an empty segment
            // ("//"), so all three must be set.
            var uri = $"FirmwareUpdateStatus/{deviceUuid}/{userGuid}/{equipmentUuid}/{firmwareUpdateId}";
            return SendRequestAsync<FirmwareUpdateStatusDto>(uri, HttpMethod.Get, token);
        }

        public Task<Guid> AddFirmwareUpdateStatusAsync(string token, FirmwareUpdateStatusInputDto firmwareUpdateStatusInput)
        {
            const string apiUri = "FirmwareUpdateStatus";
            return SendRequestAsync<Guid>(apiUri, HttpMethod.Post, token, firmwareUpdateStatusInput);
        }

        public Task<bool> UpdateFirmwareUpdateStatusAsync(string token, FirmwareUpdateStatusInputDto firmwareUpdateStatusInput)
        {
            const string apiUri = "FirmwareUpdateStatus";
            return SendRequestAsync<bool>(apiUri, HttpMethod.Put, token, firmwareUpdateStatusInput);
        }

        /// <summary>
        /// Get Product model information from ProductService
        /// <para>Notes:
        /// if you want to get all data,you can call this api with argument System.DateTime.MinValue.Ticks</para>
        /// </summary>
        public Task<ProductChangedListDto> GetProductChangedList(string token, long lastSyncDateTicks)
        {
            // The ticks of DateTime.MinValue are 0, so a full download requests
            // "ProductChangedList/0".
            var uri = $"ProductChangedList/{lastSyncDateTicks}";
            return SendRequestAsync<ProductChangedListDto>(uri, HttpMethod.Get, token);
        }
    }
}
