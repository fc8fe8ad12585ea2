// Stand-in for the IxveRix Product service: product models and their favourites, manufacturers,
// properties, attributes, artifacts and images, product types and firmware.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private void AddProductRoutes()
        {
            const string p = "product/";
            On("POST", p + "ProductModelList", r => Store.All("productModels"));
            On("POST", p + "ProductModelList/{company}", r => Store.Where("productModels", "CompanyGuid", r["company"]));
            On("POST", p + "ProductModelListForCompany", r => Store.Where("productModels", "CompanyGuid", r.Session.CompanyGuid));
            On("POST", p + "ProductModelListForProductType/{type}", r => Store.Where("productModels", "ProductTypeId", r["type"]));
            On("POST", p + "ProductModelListByProductModels", r => r.Body.SelectMany(x => Store.Where("productModels", "Sku", (string)x)));
            On("POST", p + "ProductModelListByProductModelGuids", r => r.Body.SelectMany(x => Store.Where("productModels", "ProductModelGuid", (string)x)));
            On("POST", p + "ProductModelListUnderProductType/{type}/{includeInactive}", r =>
                ProductTypeTree(r["type"]).SelectMany(t => Store.Where("productModels", "ProductTypeId", (string)t["ProductTypeId"])));
            On("POST", p + "ProductModelSearch", r => Store.All("productModels").Where(m =>
            {
                var conditions = (r.Object["OrConditions"] ?? new JArray()).ToList();
                string code = (string)Store.Find("productTypes", "ProductTypeId", (string)m["ProductTypeId"])?["Code"];
                return conditions.Count == 0 || conditions.Any(c => Holds(code, (string)c["OperatorCode"], new[] { (string)c["ProductTypeCode"] }));
            }));
            On("GET", p + "ProductModelByModelNumber/{company}/{number}", r => Store.Where("productModels", "CompanyGuid", r["company"])
                .FirstOrDefault(x => Store.Same(x["ModelNumber"], r["number"])) ?? throw new StubException(404, "No model with that number."));
            On("GET", p + "ProductModel/{key}", r => Store.Find("productModels", "ProductModelGuid", r["key"]) ?? Store.Find("productModels", "Sku", r["key"])
                ?? Store.Get("productModels", "ModelNumber", r["key"]));
            Crud(p + "ProductModel", "productModels", "ProductModelGuid");
            On("POST", p + "ConnectableProductModels", r => Store.All("productModels")
                .Where(m => Store.Find("firmwareUpdates", "ProductModelGuid", (string)m["ProductModelGuid"]) != null));
            On("POST", p + "ConnectableFilterProductModels", r => ProductTypeTree((string)Store.Get("productTypes", "Code", "FILTER")["ProductTypeId"])
                .SelectMany(t => Store.Where("productModels", "ProductTypeId", (string)t["ProductTypeId"])));

            On("GET", p + "ProductModelFavoriteList/{company}", r => Store.Where("favorites", "CompanyGuid", r["company"])
                .Select(f => Store.Find("productModels", "ProductModelGuid", (string)f["ProductModelGuid"])).Where(m => m != null));
            On("POST", p + "ProductModelFavorite", r =>
            {
                if (Store.Find("productModels", "ProductModelGuid", (string)r.Object["ProductModelGuid"]) == null) return false;
                r.Object["CompanyGuid"] = r.Session.CompanyGuid;
                if (Favorite(r.Session.CompanyGuid, (string)r.Object["ProductModelGuid"]) == null)
                {
                    Store.Add("favorites", r.Object, null);
                }
                return true;
            });
            On("DELETE", p + "ProductModelFavorite/{model}", r =>
            {
                var favorite = Favorite(r.Session.CompanyGuid, r["model"]);
                if (favorite == null) return false;
                Store.Entries("favorites").RemoveAll(x => x.Value == favorite);
                return true;
            });

            On("POST", p + "ManufacturerList", r => Store.All("manufacturers"));
            On("POST", p + "ManufacturerListForCompany/{company}", r => Store.Where("manufacturers", "CompanyGuid", r["company"]));
            On("POST", p + "ParentManufacturerList", r => Store.All("manufacturers").Where(x => x["ParentManufacturerGuid"]?.Type is null or JTokenType.Null));
            Crud(p + "Manufacturer", "manufacturers", "ManufacturerGuid");

            On("POST", p + "HearingFeatureList", r => Store.All("hearingFeatures"));
            On("POST", p + "HearingFeaturesForModel/{model}", r =>
            {
                string hearing = (string)Store.Get("attributeTypes", "Code", "HEARING")["AttributeTypeId"];
                return Store.Where("attributes", "ProductModelGuid", r["model"]).Where(x => Store.Same(x["AttributeTypeId"], hearing))
                    .Select(x => Store.Find("hearingFeatures", "Code", (string)x["Value"])).Where(x => x != null);
            });
            On("POST", p + "ProductModelProperties/{model}", r => Store.Where("productProperties", "ProductModelGuid", r["model"]));
            On("POST", p + "ProductModelProperty", r => Store.Add("productProperties", r.Object, "ProductPropertyGuid"));
            On("PUT", p + "ProductModelProperty", r => { Store.Replace("productProperties", "ProductPropertyGuid", r.Object); return null; });
            On("POST", p + "ProductPropertyTypeList", r => Store.All("propertyTypes"));
            On("GET", p + "ProductPropertyType/{code}", r => Store.Get("propertyTypes", "Code", r["code"]));
            On("POST", p + "AttributesForProductModel/{model}", r => Store.Where("attributes", "ProductModelGuid", r["model"]));
            On("POST", p + "AttributesForProductModelAndType/{model}/{type}", r => Store.Where("attributes", "ProductModelGuid", r["model"])
                .Where(x => Store.Same(x["AttributeTypeId"], r["type"])));
            On("GET", p + "AttributeType/{code}", r => Store.Get("attributeTypes", "Code", r["code"]));
            On("POST", p + "ProductModelAttribute", r => Store.Add("attributes", r.Object, "AttributeGuid"));
            On("DELETE", p + "ProductModelAttribute/{id}", r => { Store.Remove("attributes", "AttributeGuid", r["id"]); return null; });
            On("POST", p + "ProductModelAttributeGroups", r => Store.All("attributeGroups"));

            On("POST", p + "ArtifactsForProductModel/{model}", r => Store.Where("artifacts", "ProductModelGuid", r["model"]));
            On("GET", p + "Artifact/{id}", r => Store.Find("artifacts", "ArtifactGuid", r["id"]) ?? Store.Get("artifacts", "ArtifactId", r["id"]));
            Crud(p + "Artifact", "artifacts", "ArtifactId", intId: true);
            On("GET", p + "ArtifactStorageAccess/productmodel", r => r.Root + "files/");
            On("GET", p + "BlobURI", r => r.Root + "files/");
            On("POST", p + "AcceptedArtifactType", r => (string)Seed["acceptedArtifactTypes"]);
            On("POST", p + "AcceptedImageArtifactType", r => (string)Seed["acceptedImageArtifactTypes"]);
            On("POST", p + "fileupload", r =>
            {
                string fileName = SaveFile(r);
                var artifact = new JObject { ["ArtifactGuid"] = Guid.NewGuid(), ["ProductModelGuid"] = r.Form["EntityPkKey"].ToString(), ["FileName"] = fileName };
                Store.Add("artifacts", artifact, "ArtifactId", intId: true);
                return fileName;
            });
            On("GET", p + "ProductModelArtifactContent/{name}", r => FileContent(r["name"]));

            On("POST", p + "ProductTypeList", r => Store.All("productTypes"));
            On("POST", p + "ChangedProductTypes", r =>
            {
                var since = DateTime.Parse((string)r.Object["LastSyncDate"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                return Store.ChangedSince("productTypes", since).Select(x => x.Value);
            });
            On("POST", p + "GetProductTypesWithModels", r => Store.All("productTypes")
                .Where(t => Store.Find("productModels", "ProductTypeId", (string)t["ProductTypeId"]) != null));
            On("POST", p + "ProductTypesWithCodes", r => Store.All("productTypes").Where(t => !string.IsNullOrEmpty((string)t["Code"])));
            On("GET", p + "ProductTypeByCode/{code}", r => Store.Where("productTypes", "Code", r["code"]));

            On("POST", p + "FirmwareUpdateList", r => Store.All("firmwareUpdates"));
            On("PUT", p + "FirmwareUpdate", r => Upsert("firmwareUpdates", "FirmwareUpdateId", r.Object, intId: true) != null);
            On("GET", p + "FirmwareUpdate/{id}", r => Store.Get("firmwareUpdates", "FirmwareUpdateId", r["id"]));
            On("GET", p + "FirmwareUpdateStatus/{device}/{user}/{equipment}/{update}", r => Store.Where("firmwareStatuses", "DeviceUuid", r["device"])
                .FirstOrDefault(x => Store.Same(x["UserGuid"], r["user"]) && Store.Same(x["EquipmentUuid"], r["equipment"]) && Store.Same(x["FirmwareUpdateId"], r["update"]))
                ?? throw new StubException(404, "No such firmware update status."));
            On("POST", p + "FirmwareUpdateStatus", r =>
            {
                Store.Get("firmwareUpdates", "FirmwareUpdateId", (string)r.Object["FirmwareUpdateId"]);
                return Store.Add("firmwareStatuses", r.Object, "FirmwareUpdateStatusGuid");
            });
            On("PUT", p + "FirmwareUpdateStatus", r => { Store.Replace("firmwareStatuses", "FirmwareUpdateStatusGuid", r.Object); return true; });

            On("GET", p + "ProductChangedList/{ticks}", r => new
            {
                SyncDate = DateTime.UtcNow,
                ProductModels = Changes("productModels", r["ticks"], ("ProductModelGuid", "ProductModelGuid"), ("CompanyGuid", "CompanyGuid")),
                Artifacts = Changes("artifacts", r["ticks"], ("ArtifactGuid", "ArtifactGuid"))
            });
        }

        private JObject Favorite(string companyGuid, string productModelGuid) =>
            Store.Where("favorites", "CompanyGuid", companyGuid).FirstOrDefault(x => Store.Same(x["ProductModelGuid"], productModelGuid));

        // The product type with the id and every type below it.
        private List<JObject> ProductTypeTree(string productTypeId)
        {
            var tree = new List<JObject> { Store.Get("productTypes", "ProductTypeId", productTypeId) };
            for (int i = 0; i < tree.Count; i++)
            {
                tree.AddRange(Store.Where("productTypes", "ParentProductTypeId", (string)tree[i]["ProductTypeId"]));
            }
            return tree;
        }
    }
}
