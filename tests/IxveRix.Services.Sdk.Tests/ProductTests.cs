/*
 * Exercises ProductService against the fixture's back end, covering product models, search,
 * favourites, manufacturers, hearing features, properties, attributes, artifacts and images,
 * product types, firmware and change sync. Each test gets a token from the shared fixture and
 * creates its own models through one helper, usually under a fresh company Guid, then checks
 * results through the service's reads. Several tests rest on seeded reference data: the product
 * types and their codes, two property types and two attribute groups. Failure cases are checked by
 * the NotFoundCommunicationException the client raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Services;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // P1-P12: ProductService against the back-end stand-in (product types 1-6 are seeded).
    public class ProductTests : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _backend;
        private readonly ProductService _service;

        public ProductTests(BackendFixture backend)
        {
            _backend = backend;
            _service = new ProductService(backend.Url("product"));
        }

        /// <summary>
        /// Creates a model of the given type and returns its Guid. Sku falls back to a random hex
        /// string, but ModelNumber and Name are built from the sku argument itself, so a call
        /// without one gets ModelNumber M. With sku E plus a company Guid, the model number is ME
        /// plus that Guid, which P2 searches for.
        /// </summary>
        private Task<Guid> ModelAsync(string token, int type, Guid? company = null, string sku = null) => _service.CreateProductModelAsync(token,
            new ProductModelDto { ProductTypeId = type, CompanyGuid = company ?? Guid.NewGuid(), Sku = sku ?? Guid.NewGuid().ToString("N"), ModelNumber = "M" + sku, Name = "Model " + sku });

        [Fact]
        public async Task P1_ProductModels()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            string sku = Guid.NewGuid().ToString("N");
            Guid id = await ModelAsync(token, 6, company, sku);
            // A type 5 model in the signed-in user's company, for the lists keyed to the caller.
            Guid mine = await ModelAsync(token, 5, (await _backend.SignInAsync()).CompanyGuid);

            Assert.Equal(id, (await _service.GetProductModelAsync(token, id)).ProductModelGuid);
            // The string overload finds the model by Sku; the Guid overload finds it by
            // ProductModelGuid.
            Assert.Equal(id, (await _service.GetProductModelAsync(token, sku)).ProductModelGuid);
            Assert.Equal(id, (await _service.GetProductModelByModelNumberAsync(token, "M" + sku)).ProductModelGuid);
            Assert.Equal(id, Assert.Single(await _service.GetProductModelListAsync(token, company)).ProductModelGuid);
            Assert.Equal(id, Assert.Single(await _service.GetProductModelListAsync(token, new[] { sku })).ProductModelGuid);
            // Lookup by a Guid array is expected to return the models in the order requested.
            Assert.Equal(new[] { id, mine }, (await _service.GetProductModelListAsync(token, new[] { id, mine })).Select(x => x.ProductModelGuid));
            Assert.Contains(await _service.GetProductModelListAsync(token), x => x.ProductModelGuid == mine);
            Assert.Contains(await _service.GetProductModelListForTypeAsync(token, 6), x => x.ProductModelGuid == id);
            Assert.Contains(await _service.GetProductModelListForCompanyAsync(token), x => x.ProductModelGuid == mine);
            // The test expects the type 6 model id to be listed under type 5.
            Assert.Contains(await _service.GetProductModelListUnderProductTypeAsync(token, 5), x => x.ProductModelGuid == id);
            // Type 6 models are expected among the connectable filter models.
            Assert.Contains(await _service.GetConnectableFilterProductModelsAsync(token), x => x.ProductModelGuid == id);
            // Adding firmware for mine is what makes it appear in the connectable models list
            // next.
            Assert.True(await _service.UpdateFirmwareAsync(token, new FirmwareUpdateDto { ProductModelGuid = mine, Version = "1" }));
            Assert.Contains(await _service.GetConnectableProductModelsAsync(token), x => x.ProductModelGuid == mine);
            // The update keeps CompanyGuid and Sku, and the name change is read back before the
            // delete.
            Assert.True(await _service.UpdateProductModelAsync(token, new ProductModelDto { ProductModelGuid = id, CompanyGuid = company, Sku = sku, Name = "Renamed" }));
            Assert.Equal("Renamed", (await _service.GetProductModelAsync(token, id)).Name);
            Assert.True(await _service.DeleteProductModelAsync(token, id));
            // After delete, even the Sku lookup raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetProductModelAsync(token, sku));
        }

        [Fact]
        public async Task P2_ProductModelSearch()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            // Sku is E plus the company Guid, giving the model number ME plus that Guid, which the
            // last assertion searches for.
            Guid earmuff = await ModelAsync(token, 2, company, "E" + company);
            Guid other = await ModelAsync(token, 3);

            // One OR condition on product type code. EQUALTO must return only type 2 models, and
            // NOTEQUALTO below must return none of them.
            var found = await _service.SearchProductModelListAsync(token, new AttributeSearchCriteriaDto
            {
                OrConditions = new[] { new AttributeSearchConditionDto { ProductTypeCode = "HEADBANDEARMUFFS", OperatorCode = "EQUALTO" } }
            });

            Assert.Contains(found, x => x.ProductModelGuid == earmuff);
            Assert.DoesNotContain(found, x => x.ProductTypeId != 2);
            var others = await _service.SearchProductModelListAsync(token, new AttributeSearchCriteriaDto
            {
                OrConditions = new[] { new AttributeSearchConditionDto { ProductTypeCode = "HEADBANDEARMUFFS", OperatorCode = "NOTEQUALTO" } }
            });
            Assert.Contains(others, x => x.ProductModelGuid == other);
            Assert.DoesNotContain(others, x => x.ProductTypeId == 2);
            // Model-number search takes the company and the full number, M followed by the Sku.
            Assert.Equal(earmuff, (await _service.SearchProductModelByModelNumberAsync(token, company, "ME" + company)).ProductModelGuid);
        }

        [Fact]
        public async Task P3_Favourites()
        {
            string token = await _backend.TokenAsync();
            // Favourites are listed by the signed-in user's company, so that Guid is read from the
            // sign-in.
            Guid company = (await _backend.SignInAsync()).CompanyGuid;
            Guid model = await ModelAsync(token, 3);

            Assert.True(await _service.CreateProductModelFavoriteAsync(token, new AddProductModelFavoriteDto { ProductModelGuid = model }));
            // Adding the same favourite a second time still returns true, and the list below shows
            // one entry, not two.
            Assert.True(await _service.CreateProductModelFavoriteAsync(token, new AddProductModelFavoriteDto { ProductModelGuid = model }));
            // A model that does not exist cannot be made a favourite and returns false.
            Assert.False(await _service.CreateProductModelFavoriteAsync(token, new AddProductModelFavoriteDto { ProductModelGuid = Guid.NewGuid() }));
            Assert.Equal(model, Assert.Single(await _service.GetProductModelFavoriteListAsync(token, company)).ProductModelGuid);
            Assert.True(await _service.DeleteProductModelFavoriteAsync(token, model));
            // Removing a favourite that is already gone returns false.
            Assert.False(await _service.DeleteProductModelFavoriteAsync(token, model));
            Assert.Empty(await _service.GetProductModelFavoriteListAsync(token, company));
        }

        [Fact]
        public async Task P4_Manufacturers()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid parent = await _service.CreateManufacturerAsync(token, new ManufacturerDto { CompanyGuid = company, Name = "Parent" });
            // child names parent through ParentManufacturerGuid, so only parent counts as a parent
            // manufacturer.
            Guid child = await _service.CreateManufacturerAsync(token, new ManufacturerDto { CompanyGuid = company, ParentManufacturerGuid = parent, Name = "Child" });

            // Both manufacturers belong to the fresh company, so the company list holds exactly
            // two.
            Assert.Equal(2, (await _service.GetManufacturerListForCompany(token, company)).Count);
            Assert.Contains(await _service.GetManufacturerListAsync(token), x => x.ManufacturerGuid == child);
            Assert.Contains(await _service.GetParentManufacturerListAsync(token), x => x.ManufacturerGuid == parent);
            Assert.DoesNotContain(await _service.GetParentManufacturerListAsync(token), x => x.ManufacturerGuid == child);
            await _service.UpdateManufacturerAsync(token, new ManufacturerDto { ManufacturerGuid = child, CompanyGuid = company, Name = "Renamed" });
            Assert.Equal("Renamed", (await _service.GetManufacturerAsync(token, child)).Name);
            await _service.DeleteManufacturerAsync(token, child);
            // After delete, reading child raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetManufacturerAsync(token, child));
        }

        [Fact]
        public async Task P5_HearingProtection()
        {
            string token = await _backend.TokenAsync();
            // Types 2 and 4 are expected to count as hearing protectors, and type 5 is not.
            Guid earmuff = await ModelAsync(token, 2), banded = await ModelAsync(token, 4), respirator = await ModelAsync(token, 5);
            // Attribute type 1 with value COMMUNICATION is what later shows up as the model's
            // single hearing feature code.
            await _service.CreateProductModelAttributeAsync(token, new AttributeDto { ProductModelGuid = earmuff, AttributeTypeId = 1, Value = "COMMUNICATION" });

            var protectors = (await _service.GetHearingProtectorListAsync(token)).Select(x => x.ProductModelGuid).ToList();

            Assert.Contains(earmuff, protectors);
            Assert.Contains(banded, protectors);
            Assert.DoesNotContain(respirator, protectors);
            Assert.Equal(2, (await _service.GetHearingFeatureListAsync(token)).Length);
            Assert.Equal("COMMUNICATION", Assert.Single(await _service.GetProductModelHearingFeatureListAsync(token, earmuff)).Code);
        }

        [Fact]
        public async Task P6_Properties()
        {
            string token = await _backend.TokenAsync();
            Guid model = await ModelAsync(token, 2);
            // Creation returns the property's Guid. The update uses it to replace the value 30
            // with 31 instead of adding a second property.
            Guid id = await _service.CreatProductModelPropertyAsync(token, new ProductPropertyDto { ProductModelGuid = model, PropertyTypeCode = "NRR", Value = "30" });

            await _service.UpdateProductModelPropertyAsync(token, new ProductPropertyDto { ProductPropertyGuid = id, ProductModelGuid = model, PropertyTypeCode = "NRR", Value = "31" });

            Assert.Equal("31", Assert.Single(await _service.GetProductModelPropertyListAsync(token, model)).Value);
            // Two property types are expected, and the NRR code constant resolves to its display
            // name.
            Assert.Equal(2, (await _service.GetProductPropertyTypeListAsync(token)).Count);
            Assert.Equal("Noise reduction rating", (await _service.GetProductPropertyTypeAsync(token, IxveRixCodes.PropertyTypes.Nrr)).Name);
            // An unknown property type code raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetProductPropertyTypeAsync(token, "NONE"));
        }

        [Fact]
        public async Task P7_Attributes()
        {
            string token = await _backend.TokenAsync();
            Guid model = await ModelAsync(token, 2);
            // The Country attribute type id is looked up by code rather than assumed, then used
            // both to create attributes and to filter them.
            int country = (await _service.GetAttributeTypeByCodeAsync(token, IxveRixCodes.AttributeTypes.Country)).AttributeTypeId;
            Guid us = await _service.CreateProductModelAttributeAsync(token, new AttributeDto { ProductModelGuid = model, AttributeTypeId = country, Value = "US" });
            // A second attribute, of type 1, on the same model, so the unfiltered list has two
            // entries and the Country filter one.
            await _service.CreateProductModelAttributeAsync(token, new AttributeDto { ProductModelGuid = model, AttributeTypeId = 1, Value = "LEVELDEPENDENT" });

            Assert.Equal(2, (await _service.GetProductModelAttributeListAsync(token, model)).Length);
            Assert.Equal(us, Assert.Single(await _service.GetProductModelAttributeListAsync(token, model, country)).AttributeGuid);
            await _service.DeleteProductModelAttributeAsync(token, us);
            // Deleting the Country attribute empties the list filtered by Country.
            Assert.Empty(await _service.GetProductModelAttributeListAsync(token, model, country));
            // Attribute groups come back in this name order.
            Assert.Equal(new[] { "Hearing", "Markets" }, (await _service.GetProductModelAttributeGroupListAsync(token)).Select(x => x.Name));
        }

        [Fact]
        public async Task P8_Artifacts()
        {
            string token = await _backend.TokenAsync();
            Guid model = await ModelAsync(token, 2);
            var artifactGuid = Guid.NewGuid();
            // The service gives each artifact an int id in addition to the caller's ArtifactGuid,
            // and the reads below use both keys.
            int id = await _service.CreateProductModelArtifactAsync(token, new ArtifactDto { ArtifactGuid = artifactGuid, ProductModelGuid = model, FileName = "a.pdf" });

            // The update carries both ids and renames the file to b.pdf.
            Assert.True(await _service.UpdateProductModelArtifactAsync(token, new ArtifactDto { ArtifactId = id, ArtifactGuid = artifactGuid, ProductModelGuid = model, FileName = "b.pdf" }));
            Assert.Equal("b.pdf", (await _service.GetProductModelArtifactAsync(token, id)).FileName);
            Assert.Equal(id, (await _service.GetProductModelArtifactByGuidAsync(token, artifactGuid)).ArtifactId);
            Assert.Equal(id, Assert.Single(await _service.GetProductModelArtifactListAsync(token, model)).ArtifactId);
            // Both storage URLs are expected to start with the fixture's root.
            Assert.StartsWith(_backend.Root, await _service.GetArtifactStorageAccessAsync(token));
            Assert.StartsWith(_backend.Root, await _service.GetPortalBlobUriAsync(token));
            // The general list only needs to contain .pdf, while the image list must match
            // exactly.
            Assert.Contains(".pdf", await _service.GetAcceptedArtifactTypesAsync(token));
            Assert.Equal(".png,.jpg", await _service.GetAcceptedImageArtifactTypesAsync(token));
            Assert.True(await _service.DeleteProductModelArtifactAsync(token, id));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetProductModelArtifactAsync(token, id));
        }

        [Fact]
        public async Task P9_ProductImages()
        {
            string token = await _backend.TokenAsync();
            Guid model = await ModelAsync(token, 2);
            byte[] image = Encoding.ASCII.GetBytes("JPEG image");

            // The image upload is expected to register an artifact named muff.jpg on the model and
            // store its bytes with the given content type.
            await _service.UpdateProductImage(token, model, "muff.jpg", new MemoryStream(image), contentType: "image/jpeg");

            Assert.Equal("muff.jpg", Assert.Single(await _service.GetProductModelArtifactListAsync(token, model)).FileName);
            // Content is fetched by file name and must match the uploaded bytes and content type
            // exactly.
            var (content, contentType) = await _service.GetProductModelArtifactContentAsync(token, "muff.jpg");
            Assert.Equal(image, content);
            Assert.Equal("image/jpeg", contentType);
        }

        [Fact]
        public async Task P10_ProductTypes()
        {
            string token = await _backend.TokenAsync();
            // Creates a type 3 model so that type appears among the types with models. No helper
            // call in these tests uses type 1, which the test expects to be absent.
            await ModelAsync(token, 3);

            Assert.Equal(6, (await _service.GetProductTypeListAsync(token)).Count);
            // Passing a culture name does not change the count.
            Assert.Equal(6, (await _service.GetProductTypeListAsync(token, "de-DE")).Count);
            // Every type counts as changed since DateTime.MinValue, and none since the current UTC
            // time.
            Assert.Equal(6, (await _service.GetProductTypesChangedSinceLastSyncAsync(token, DateTime.MinValue)).Count);
            Assert.Empty(await _service.GetProductTypesChangedSinceLastSyncAsync(token, DateTime.UtcNow));
            Assert.Contains(await _service.GetGetProductTypesWithModelsAsync(token), x => x.ProductTypeId == 3);
            Assert.DoesNotContain(await _service.GetGetProductTypesWithModelsAsync(token), x => x.ProductTypeId == 1);
            Assert.Equal(6, (await _service.GetProductTypesWithCodesAsync(token)).Count());
            // The BandedEarplugs code resolves to the single type with id 4.
            Assert.Equal(4, Assert.Single(await _service.GetProductTypesByCodeAsync(token, IxveRixCodes.ProductTypes.BandedEarplugs)).ProductTypeId);
        }

        [Fact]
        public async Task P11_Firmware()
        {
            string token = await _backend.TokenAsync();
            Guid model = await ModelAsync(token, 2);
            // Firmware is added for a fresh model, and its update id is then found in the full
            // list by model Guid.
            Assert.True(await _service.UpdateFirmwareAsync(token, new FirmwareUpdateDto { ProductModelGuid = model, Version = "2.1" }));
            int update = (await _service.GetFirmwareUpdateListAsync(token)).Single(x => x.ProductModelGuid == model).FirmwareUpdateId;
            Assert.Equal("2.1", (await _service.GetFirmwareUpdateAsync(token, update)).Version);

            var status = new FirmwareUpdateStatusInputDto { FirmwareUpdateId = update, DeviceUuid = "dev", UserGuid = "user", EquipmentUuid = "eq", Status = "STARTED" };
            // Adding a status returns its Guid. It is stored on the same input object so the
            // update that follows targets that record.
            status.FirmwareUpdateStatusGuid = await _service.AddFirmwareUpdateStatusAsync(token, status);
            status.Status = "DONE";
            Assert.True(await _service.UpdateFirmwareUpdateStatusAsync(token, status));

            // A status is found by device, user, equipment and update id together; changing only
            // the equipment finds nothing.
            Assert.Equal("DONE", (await _service.GetFirmwareUpdateStatusAsync(token, "dev", "user", "eq", update)).Status);
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetFirmwareUpdateStatusAsync(token, "dev", "user", "other", update));
            // Adding a status for update id 999 is expected to raise NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.AddFirmwareUpdateStatusAsync(token, new FirmwareUpdateStatusInputDto { FirmwareUpdateId = 999 }));
        }

        [Fact]
        public async Task P12_Sync()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid model = await ModelAsync(token, 2, company);
            // The cutoff is taken after the model is created, so the create is left out and only
            // the update counts.
            long since = DateTime.UtcNow.Ticks;
            Assert.True(await _service.UpdateProductModelAsync(token, new ProductModelDto { ProductModelGuid = model, CompanyGuid = company }));
            int artifact = await _service.CreateProductModelArtifactAsync(token, new ArtifactDto { ArtifactGuid = Guid.NewGuid(), ProductModelGuid = model });

            var changed = await _service.GetProductChangedList(token, since);

            // Single requires exactly one model change after the cutoff, recorded as Update with
            // the model and its company.
            Assert.Equal(("Update", model, company), (changed.ProductModels.Single().Type, changed.ProductModels.Single().ProductModelGuid, changed.ProductModels.Single().CompanyGuid));
            // The artifact created after the cutoff appears as a single Create.
            Assert.Equal("Create", changed.Artifacts.Single().Type);
        }
    }
}
