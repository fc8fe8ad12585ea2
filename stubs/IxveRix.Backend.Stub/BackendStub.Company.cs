// Stand-in for the IxveRix Company service: companies, org units, areas, locations, the site
// hierarchy, beacons, area tags, configurations and statuses.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private void AddCompanyRoutes()
        {
            const string c = "company/";
            On("POST", c + "CompanyListAll", r => Store.All("companies"));
            On("POST", c + "CompanyList", r => Store.All("companies").Where(x => (bool?)x["IsActive"] != false));
            On("POST", c + "ChildCompaniesForCompany/{id}", r => Store.Where("companies", "ParentCompanyGuid", r["id"]));
            On("GET", c + "TorradorCompany", r => Store.Get("companies", "IsTorrador", "true"));
            On("GET", c + "CompanyByGuid/{id}", r => Store.Get("companies", "Id", r["id"]));
            On("POST", c + "Company", r =>
            {
                r.Object["CompanyId"] = Store.Entries("companies").Count + 1;
                return Store.Add("companies", r.Object, "Id");
            });
            On("PUT", c + "Company", r => Store.Merge("companies", "Id", (string)r.Object["Id"], r.Object) != null);
            On("DELETE", c + "Company/{id}", r => Store.Merge("companies", "CompanyId", r["id"], new JObject { ["IsActive"] = false }) != null);
            On("POST", c + "UpdateCompanyLogo/{id}", r =>
            {
                Store.Get("companies", "Id", r["id"]);
                string fileName = SaveFile(r, r["id"] + "-");
                Change("companies", "Id", r["id"], new JObject { ["LogoFileName"] = fileName });
                return fileName;
            });
            On("GET", c + "CompanyLogoContent/{name}", r => FileContent(r["name"]));
            On("DELETE", c + "CompanyLogo/{id}", r =>
            {
                string fileName = (string)Store.Get("companies", "Id", r["id"])["LogoFileName"] ?? throw new StubException(404, "The company has no logo.");
                Store.Remove("files", "FileName", fileName);
                return Store.Merge("companies", "Id", r["id"], new JObject { ["LogoFileName"] = null }) != null;
            });
            On("POST", c + "CompanyListByModule/{code}", r => Store.All("companies")
                .Where(x => CompanyModules((string)x["Id"]).Any(m => Store.Same(m["Code"], r["code"]))));
            On("GET", c + "ArtifactStorageAccess/companylogo", r => r.Root + "files/");

            On("POST", c + "CountryList", r => Store.All("countries"));
            On("POST", c + "CountryStateList/{code}", r => Store.Where("states", "CountryCode", r["code"]));
            On("POST", c + "Timezones", r => Store.All("timeZones"));

            On("POST", c + "OrgUnitList", r => Store.All("orgUnits"));
            On("POST", c + "OrgUnitListForCompany/{company}", r => Store.Where("orgUnits", "CompanyGuid", r["company"]));
            On("POST", c + "OrgUnitNames", r => Store.Where("orgUnits", "CompanyGuid", r.Session.CompanyGuid));
            Crud(c + "OrgUnit", "orgUnits", "OrgUnitGuid");
            On("POST", c + "OrgUnit/{company}", r => AddForCompany("orgUnits", "OrgUnitGuid", r));
            On("GET", c + "TopOrgUnit/{company}", r => Store.Get("orgUnits", "CompanyGuid", r["company"]));
            On("POST", c + "OrgUnitTypeList", r => Store.All("orgUnitTypes"));
            On("POST", c + "OrgUnitTypeList/{company}", r => Store.Where("orgUnitTypes", "CompanyGuid", r["company"]));
            Crud(c + "OrgUnitType", "orgUnitTypes", "OrgUnitTypeGuid");

            On("POST", c + "AreaList", r => Store.Where("areas", "CompanyGuid", r.Session.CompanyGuid));
            On("POST", c + "AllAreaList", r => Store.All("areas"));
            On("POST", c + "AllAreas", r => Store.All("areas"));
            On("POST", c + "AreaListForCompany/{company}", r => Store.Where("areas", "CompanyGuid", r["company"]));
            On("POST", c + "AreaListForOrgUnit/{orgUnit}", r => Store.Where("areas", "OrgUnitGuid", r["orgUnit"]));
            Crud(c + "Area", "areas", "AreaGuid");
            On("POST", c + "Area/{company}", r => AddForCompany("areas", "AreaGuid", r));
            On("POST", c + "AreaByName", r => Store.Where("areas", "CompanyGuid", (string)r.Object["CompanyGuid"])
                .FirstOrDefault(x => Store.Same(x["Name"], (string)r.Object["Name"])) ?? throw new StubException(404, "No area of that name."));
            On("POST", c + "AreaTypeList", r => Store.All("areaTypes"));
            On("POST", c + "AreaTypeList/{company}", r => Store.Where("areaTypes", "CompanyGuid", r["company"]));
            Crud(c + "AreaType", "areaTypes", "AreaTypeGuid");

            On("POST", c + "LocationList", r => Store.All("locations"));
            On("POST", c + "LocationListForCompany/{company}", r => Store.Where("locations", "CompanyGuid", r["company"]));
            Crud(c + "Location", "locations", "LocationGuid");
            On("POST", c + "Location/{company}", r => AddForCompany("locations", "LocationGuid", r));
            On("POST", c + "LocationTypeList", r => Store.All("locationTypes"));
            Crud(c + "LocationType", "locationTypes", "LocationTypeGuid");

            On("GET", c + "SiteHierarchy", r => SiteHierarchy(r.Session.CompanyGuid));
            On("GET", c + "SiteHierarchyForCompany/{company}", r => SiteHierarchy(r["company"]));
            On("PUT", c + "SiteHierarchy", r => SetSiteHierarchy(r.Session.CompanyGuid, r.Array));
            On("PUT", c + "SiteHierarchyForCompany/{company}", r => SetSiteHierarchy(r["company"], r.Array));
            On("GET", c + "SiteHierarchyElement/{id}", r => SiteElement(r["id"]).Element);
            On("POST", c + "SiteHierarchyElement", r =>
            {
                var element = r.Object;
                element["ElementGuid"] = Guid.NewGuid();
                var parent = element["ParentGuid"]?.Type == JTokenType.String ? SiteElement((string)element["ParentGuid"]).Element : null;
                var siblings = parent == null ? SiteHierarchy(r.Session.CompanyGuid)
                    : parent["ChildElements"] as JArray ?? (JArray)(parent["ChildElements"] = new JArray());
                siblings.Add(element);
                return element["ElementGuid"];
            });
            On("PUT", c + "SiteHierarchyElement", r =>
            {
                var element = SiteElement((string)r.Object["ElementGuid"]).Element;
                element.Merge(r.Object, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                return element["ElementGuid"];
            });
            On("DELETE", c + "SiteHierarchyElement/{id}/{recursive}", r => SiteElement(r["id"]).Siblings.Remove(SiteElement(r["id"]).Element));

            On("POST", c + "BeaconList", r => Store.All("beacons"));
            On("POST", c + "BeaconListForArea/{area}", r => Store.Where("beacons", "AreaGuid", r["area"]));
            Crud(c + "Beacon", "beacons", "BeaconGuid");
            On("PUT", c + "BeaconConnection", r =>
            {
                r.Object["Connected"] = true;
                return Store.Merge("beacons", "BeaconGuid", (string)r.Object["BeaconGuid"], r.Object) != null;
            });
            On("POST", c + "ConnectedAreaListForCompany/{company}", r => ConnectedAreas().Where(x => Store.Same(x["CompanyGuid"], r["company"])));
            On("GET", c + "ConnectedArea/{id}", r => ConnectedAreas().FirstOrDefault(x => Store.Same(x["AreaGuid"], r["id"]))
                ?? throw new StubException(404, "The area is not connected."));
            On("GET", c + "ConnectedAreaByNamespace/{ns}/{company}", r => ConnectedAreas()
                .FirstOrDefault(x => Store.Same(x["Namespace"], r["ns"]) && Store.Same(x["CompanyGuid"], r["company"]))
                ?? throw new StubException(404, "No connected area with that namespace."));

            On("POST", c + "AreaTagList", r => Store.All("areaTags"));
            On("POST", c + "TagsForArea/{area}", r => Store.Where("areaTags", "AreaGuid", r["area"]));
            On("POST", c + "TagTypes", r => Store.All("tagTypes"));
            Crud(c + "AreaTag", "areaTags", "AreaTagGuid");

            On("GET", c + "CompanyConfiguration/{company}", r => Store.Get("companyConfigs", "CompanyGuid", r["company"]));
            On("PUT", c + "CompanyConfiguration", r => Upsert("companyConfigs", "CompanyGuid", r.Object) != null);
            On("POST", c + "AllCompanyConfigurations", r => Store.All("companyConfigs"));

            On("GET", c + "HierarchyElementStatusList", r => Store.All("hierarchyElementStatuses"));
            On("PUT", c + "Area/Status", r => SetStatus("areas", "AreaGuid", r.Object));
            On("PUT", c + "Location/Status", r => SetStatus("locations", "LocationGuid", r.Object));
            On("PUT", c + "OrgUnit/Status", r => SetStatus("orgUnits", "OrgUnitGuid", r.Object));

            On("GET", c + "CompanyChangedList/{ticks}", r => new
            {
                SyncDate = DateTime.UtcNow,
                Companies = Changes("companies", r["ticks"], ("CompanyGuid", "Id")),
                Areas = Changes("areas", r["ticks"], ("AreaGuid", "AreaGuid"), ("CompanyGuid", "CompanyGuid")),
                AreaTags = Changes("areaTags", r["ticks"], ("AreaTagGuid", "AreaTagGuid")),
                Locations = Changes("locations", r["ticks"], ("LocationGuid", "LocationGuid"), ("CompanyGuid", "CompanyGuid")),
                LocationTypes = Changes("locationTypes", r["ticks"], ("LocationTypeGuid", "LocationTypeGuid"), ("CompanyGuid", "CompanyGuid")),
                OrgUnits = Changes("orgUnits", r["ticks"], ("OrgUnitGuid", "OrgUnitGuid"), ("CompanyGuid", "CompanyGuid"))
            });
            On("GET", c + "metrics/companyhierarchy", r => new
            {
                OrgUnitCount = Store.All("orgUnits").Count(),
                AreaCount = Store.All("areas").Count(),
                LocationCount = Store.All("locations").Count()
            });

            On("GET", "files/{name}", r => FileContent(r["name"]), anonymous: true);
        }

        private JToken AddForCompany(string kind, string idField, StubRequest r)
        {
            r.Object["CompanyGuid"] = r["company"];
            return Store.Add(kind, r.Object, idField);
        }

        // Stores the uploaded file under its name, after the prefix, and answers that name.
        private string SaveFile(StubRequest r, string prefix = "")
        {
            var file = r.Form?.Files.FirstOrDefault() ?? throw new StubException(400, "A file is needed.");
            string fileName = prefix + file.FileName;
            using var content = new MemoryStream();
            file.CopyTo(content);
            var stored = new JObject { ["FileName"] = fileName, ["Content"] = content.ToArray() };
            foreach (var field in r.Form) stored[field.Key] = field.Value.ToString();
            if (Store.Find("files", "FileName", fileName) != null) Store.Remove("files", "FileName", fileName);
            Store.Add("files", stored, null);
            return fileName;
        }

        private (byte[], string) FileContent(string fileName)
        {
            var file = Store.Get("files", "FileName", fileName);
            string type = Path.GetExtension(fileName).ToLowerInvariant() switch
            {
                ".png" => "image/png",
                ".jpg" or ".jpeg" => "image/jpeg",
                ".pdf" => "application/pdf",
                ".csv" or ".txt" => "text/plain",
                _ => "application/octet-stream"
            };
            return ((byte[])file["Content"], type);
        }

        private JArray SiteHierarchy(string companyGuid)
        {
            var hierarchy = Store.Find("siteHierarchies", "CompanyGuid", companyGuid);
            if (hierarchy == null) Store.Add("siteHierarchies", hierarchy = new JObject { ["CompanyGuid"] = companyGuid, ["Elements"] = new JArray() }, null);
            return (JArray)hierarchy["Elements"];
        }

        private object SetSiteHierarchy(string companyGuid, JArray elements)
        {
            SiteHierarchy(companyGuid);
            Change("siteHierarchies", "CompanyGuid", companyGuid, new JObject { ["Elements"] = elements });
            return true;
        }

        // The element with the guid, in whichever company's tree it stands, and the list holding it.
        private (JObject Element, JArray Siblings) SiteElement(string elementGuid)
        {
            var lists = new Queue<JArray>(Store.All("siteHierarchies").Select(x => (JArray)x["Elements"]));
            while (lists.Count > 0)
            {
                var list = lists.Dequeue();
                foreach (JObject element in list)
                {
                    if (Store.Same(element["ElementGuid"], elementGuid)) return (element, list);
                    if (element["ChildElements"] is JArray children) lists.Enqueue(children);
                }
            }
            throw new StubException(404, "No site element " + elementGuid);
        }

        private IEnumerable<JObject> ConnectedAreas() => Store.Where("beacons", "Connected", "true")
            .Select(b => (Beacon: b, Area: Store.Find("areas", "AreaGuid", (string)b["AreaGuid"])))
            .Where(x => x.Area != null)
            .Select(x => new JObject { ["AreaGuid"] = x.Area["AreaGuid"], ["CompanyGuid"] = x.Area["CompanyGuid"], ["Namespace"] = x.Beacon["Namespace"] });

        private object SetStatus(string kind, string idField, JObject update)
        {
            string status = (string)update["HierarchyElementStatusCode"];
            Store.Get("hierarchyElementStatuses", "Code", status);
            Store.Merge(kind, idField, (string)update[idField], new JObject { ["HierarchyElementStatusCode"] = status });
            return true;
        }
    }
}
