// Stand-in for the IxveRix Equipment service and the small services: equipment with its statuses,
// tags, connections, custody and filters; managed devices, the application registry, e-mail and
// the dosimetry import.
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private static readonly HttpClient FileClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private void AddEquipmentRoutes()
        {
            const string q = "equipment/";
            On("POST", q + "Equipment", r => Store.Add("equipment", r.Object, "EquipmentGuid"));
            On("PUT", q + "Equipment", r => Store.Merge("equipment", "EquipmentGuid", (string)r.Object["EquipmentGuid"], r.Object) != null);
            On("GET", q + "Equipment/{id}", r => Store.Get("equipment", "EquipmentGuid", r["id"]));
            On("DELETE", q + "Product/{id}", r => { Store.Remove("equipment", "EquipmentGuid", r["id"]); return true; });
            On("POST", q + "EquipmentList", r => Store.Where("equipment", "CompanyGuid", r.Session.CompanyGuid));
            On("POST", q + "EquipmentList/Full", r => Store.All("equipment"));
            On("POST", q + "EquipmentList/Full/{company}", r => Store.Where("equipment", "CompanyGuid", r["company"]));
            On("POST", q + "EquipmentList/Scant", r => Store.All("equipment").Select(x => new { EquipmentGuid = x["EquipmentGuid"], Name = x["Name"] }));
            On("POST", q + "EquipmentForModel/{model}", r => Store.Where("equipment", "ProductModelGuid", r["model"]));
            On("PUT", q + "EquipmentList", r => Each(r.Body, x => Store.Replace("equipment", "EquipmentGuid", x)));
            On("GET", q + "EquipmentStatusList", r => Store.All("equipmentStatuses"));
            On("PUT", q + "Equipment/Status", r =>
            {
                Store.Get("equipmentStatuses", "Code", (string)r.Object["EquipmentStatusCode"]);
                Store.Merge("equipment", "EquipmentGuid", (string)r.Object["EquipmentGuid"], new JObject { ["EquipmentStatusCode"] = r.Object["EquipmentStatusCode"] });
                return true;
            });

            On("POST", q + "TagList", r => Store.All("equipmentTags"));
            On("POST", q + "TagsForProduct/{equipment}", r => Store.Where("equipmentTags", "EquipmentGuid", r["equipment"]));
            On("GET", q + "ClaimTag/{tag}", r => Store.Where("equipmentTags", "TagId", r["tag"]));
            Crud(q + "ProductTag", "equipmentTags", "ProductTagGuid");
            On("GET", q + "EquipmentChangedList/{ticks}", r => new
            {
                SyncDate = DateTime.UtcNow,
                Products = Changes("equipment", r["ticks"], ("ProductGuid", "EquipmentGuid"), ("CompanyGuid", "CompanyGuid")),
                ProductTags = Changes("equipmentTags", r["ticks"], ("ProductTagGuid", "ProductTagGuid"))
            });

            On("POST", q + "ConnectedEquipmentListForCompany/{company}", r => ConnectedEquipment().Where(x => Store.Same(x["CompanyGuid"], r["company"])));
            On("POST", q + "ConnectedHubList", r => ConnectedEquipment().Where(x => (bool?)x["IsHub"] == true));
            On("POST", q + "ConnectedEquipmentListForCustodyWorker/{worker}", r => ConnectedEquipment().Where(x => Store.Same(x["CustodyWorkerGuid"], r["worker"])));
            On("GET", q + "ConnectedEquipment/{id}", r => ConnectedEquipment().FirstOrDefault(x => Store.Same(x["EquipmentGuid"], r["id"]))
                ?? throw new StubException(404, "The equipment is not connected."));
            On("GET", q + "ConnectedEquipmentByRfid/{rfid}/{company}", r => ConnectedEquipment()
                .FirstOrDefault(x => Store.Same(x["Rfid"], r["rfid"]) && Store.Same(x["CompanyGuid"], r["company"]))
                ?? throw new StubException(404, "No connected equipment with that RFID."));
            On("PUT", q + "EquipmentConnection/{id}", r => Connect("equipmentConnections", r["id"], r.Object));
            On("PUT", q + "EquipmentCustody/{id}", r =>
            {
                Store.Get("equipment", "EquipmentGuid", r["id"]);
                SetCustody(r["id"], (string)r.Object["WorkerGuid"]);
                return true;
            });
            On("PUT", q + "EquipmentCustodyList", r => Each(r.Body, x => SetCustody((string)x["EquipmentGuid"], (string)x["WorkerGuid"])));
            On("POST", q + "ConnectedFilterList", r => Store.All("filterConnections"));
            On("GET", q + "ConnectedFilter/{id}", r => Store.Get("filterConnections", "EquipmentGuid", r["id"]));
            On("PUT", q + "FilterConnection/{id}", r => Connect("filterConnections", r["id"], r.Object));
            On("GET", q + "ConnectedFilterByRfid/{rfid}/{company}", r => Store.Where("filterConnections", "Rfid", r["rfid"])
                .FirstOrDefault(x => Store.Same(x["CompanyGuid"], r["company"])) ?? throw new StubException(404, "No connected filter with that RFID."));

            On("GET", "device/managed/device/{uuid}", r => Store.Get("devices", "Uuid", r["uuid"]));
            On("GET", "device/managed/device/{company}/{module}", r => Store.Where("devices", "CompanyGuid", r["company"])
                .Where(x => Store.Same(x["ModuleCode"], r["module"])));
            On("POST", "app/ApplicationRegistry", r =>
            {
                if (Store.Find("applications", "ApplicationName", (string)r.Object["ApplicationName"]) != null) return false;
                Store.Add("applications", r.Object, null);
                return true;
            });
            On("POST", "diagnostic/SendMailExtended", r => string.IsNullOrWhiteSpace((string)r.Object["To"])
                ? throw new StubException(400, "A recipient is needed.")
                : Mail((string)r.Object["To"], (string)r.Object["Subject"], (string)r.Object["Body"]));
            On("POST", "dosimeter/import/importfile", r =>
            {
                string url = (string)r.Object["BlobUrl"] ?? "";
                string text = ReadFile(url, r.Root);
                return new
                {
                    FileName = Path.GetFileName(url.Split('?')[0]),
                    MeasurementCount = text.Split('\n').Count(x => !string.IsNullOrWhiteSpace(x))
                };
            });
        }

        private IEnumerable<JObject> ConnectedEquipment() => Store.All("equipmentConnections").Select(x =>
        {
            var view = (JObject)x.DeepClone();
            view["CustodyWorkerGuid"] = Store.Find("custody", "EquipmentGuid", (string)x["EquipmentGuid"])?["WorkerGuid"];
            return view;
        });

        // Stores what a connection update sends for the equipment, with the equipment's company.
        private object Connect(string kind, string equipmentGuid, JObject connection)
        {
            connection["EquipmentGuid"] = equipmentGuid;
            connection["CompanyGuid"] = Store.Get("equipment", "EquipmentGuid", equipmentGuid)["CompanyGuid"];
            Upsert(kind, "EquipmentGuid", connection);
            return true;
        }

        // The text of a file this server stores, or of one fetched from its URL.
        private string ReadFile(string url, string root)
        {
            if (url.StartsWith(root + "files/", StringComparison.OrdinalIgnoreCase))
            {
                var file = Store.Find("files", "FileName", Uri.UnescapeDataString(url.Substring(root.Length + 6)))
                    ?? throw new StubException(400, "The file cannot be read: " + url);
                return System.Text.Encoding.UTF8.GetString((byte[])file["Content"]);
            }
            try
            {
                return FileClient.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e) when (e is HttpRequestException or InvalidOperationException or TaskCanceledException or UriFormatException)
            {
                throw new StubException(400, "The file cannot be read: " + e.Message);
            }
        }
    }
}
