// Stand-in for the IxveRix Worker, EARfit and Helix services: workers, their search, functions,
// connections and custody, EARfit fit tests, and the Helix workers with their counts.
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private void AddWorkerRoutes()
        {
            const string w = "worker/";
            Crud(w + "Worker", "workers", "WorkerGuid");
            On("POST", w + "WorkerList", r => Store.Where("workers", "CompanyGuid", r.Session.CompanyGuid));
            On("POST", w + "WorkerListForCompany/{company}", r => Store.Where("workers", "CompanyGuid", r["company"]));
            On("PUT", w + "Workers", r => Each(r.Body, x => Store.Replace("workers", "WorkerGuid", x)));
            On("POST", w + "WorkerSearch", r => Store.All("workers").Where(x => Matches(x, r.Object)));
            On("POST", w + "EmploymentStatusTypeList", r => Store.All("employmentStatuses"));
            On("POST", w + "WorkerFunctionsForType/{type}", r => Store.Where("workerFunctions", "WorkerFunctionTypeGuid", r["type"]));
            On("POST", w + "WorkerFunction", r => Store.Add("workerFunctions", r.Object, "WorkerFunctionId", intId: true));
            On("DELETE", w + "WorkerFunction/{id}", r => { Store.Remove("workerFunctions", "WorkerFunctionId", r["id"]); return true; });
            On("POST", w + "UpdateWorkerFunctionsForType", r =>
            {
                string type = (string)Store.Get("workerFunctionTypes", "WorkerFunctionTypeGuid", (string)r.Object["WorkerFunctionTypeGuid"])["WorkerFunctionTypeGuid"];
                foreach (var function in Store.Where("workerFunctions", "WorkerFunctionTypeGuid", type).ToList())
                {
                    Store.Remove("workerFunctions", "WorkerFunctionId", (string)function["WorkerFunctionId"]);
                }
                foreach (var worker in r.Object["WorkerGuids"] ?? new JArray())
                {
                    Store.Add("workerFunctions", new JObject { ["WorkerGuid"] = worker, ["WorkerFunctionTypeGuid"] = type }, "WorkerFunctionId", intId: true);
                }
                return true;
            });
            On("POST", w + "WorkerFunctionTypeList", r => Store.All("workerFunctionTypes"));
            On("POST", w + "WorkerFunctionTypeList/{company}", r => Store.Where("workerFunctionTypes", "CompanyGuid", r["company"]));
            Crud(w + "WorkerFunctionType", "workerFunctionTypes", "WorkerFunctionTypeGuid");
            On("GET", w + "WorkerChangedList/{ticks}", r => new
            {
                SyncDate = DateTime.UtcNow,
                Workers = Changes("workers", r["ticks"], ("WorkerGuid", "WorkerGuid"), ("CompanyGuid", "CompanyGuid")),
                WorkerFunctions = Changes("workerFunctions", r["ticks"], ("WorkerGuid", "WorkerGuid"), ("WorkerFunctionTypeGuid", "WorkerFunctionTypeGuid")),
                WorkerFunctionTypes = Changes("workerFunctionTypes", r["ticks"], ("WorkerFunctionTypeGuid", "WorkerFunctionTypeGuid"), ("CompanyGuid", "CompanyGuid"))
            });
            On("POST", w + "ConnectedWorkerListForCompany/{company}", r => Store.Where("workerConnections", "CompanyGuid", r["company"]));
            On("GET", w + "ConnectedWorker/{id}", r => Store.Find("workerConnections", "WorkerGuid", r["id"])
                ?? Store.Get("workerConnections", "ConnectedWorkerId", r["id"]));
            On("PUT", w + "WorkerConnection/{id}", r =>
            {
                var worker = Store.Get("workers", "WorkerGuid", r["id"]);
                var connection = Store.Find("workerConnections", "WorkerGuid", r["id"]);
                if (connection == null) Store.Add("workerConnections", connection = new JObject { ["WorkerGuid"] = r["id"] }, "ConnectedWorkerId", intId: true);
                connection["CompanyGuid"] = worker["CompanyGuid"];
                connection["Rfid"] = r.Object["Rfid"];
                return true;
            });
            On("PUT", w + "WorkerEquipmentInCustody/{id}", r =>
            {
                Store.Get("workers", "WorkerGuid", r["id"]);
                foreach (var custody in Store.Where("custody", "WorkerGuid", r["id"]).ToList()) Store.Remove("custody", "EquipmentGuid", (string)custody["EquipmentGuid"]);
                return Each(r.Body, x => SetCustody((string)x["EquipmentGuid"], r["id"]));
            });
            On("PUT", w + "EquipmentInCustodyList", r => Each(r.Body, x => SetCustody((string)x["EquipmentGuid"], (string)x["WorkerGuid"])));

            const string e = "earfit/";
            On("PUT", e + "employees", r => Upsert("earfitEmployees", "WorkerGuid", r.Object));
            On("PUT", e + "operators", r => Upsert("earfitOperators", "Id", r.Object));
            On("GET", e + "employees/{worker}/fit-tests", r => Store.Where("fitTests", "WorkerGuid", r["worker"]));
            On("GET", e + "employees/{worker}/fit-tests/{id}", r => FitTest("fitTests", r));
            On("PUT", e + "employees/{worker}/fit-tests/{id}", r =>
            {
                r.Object["WorkerGuid"] = r["worker"];
                Upsert("fitTests", "Id", r.Object);
                return null;
            });
            On("GET", e + "employees/{worker}/custom-fit-tests", r => Store.Where("customFitTests", "WorkerGuid", r["worker"]));
            On("GET", e + "employees/{worker}/custom-fit-tests/{id}", r => FitTest("customFitTests", r));
            On("POST", e + "employees/{worker}/custom-fit-tests", r => r.Body.Cast<JObject>().Select(x =>
            {
                x["WorkerGuid"] = r["worker"];
                Store.Add("customFitTests", x, "Id");
                return x;
            }).ToList());
            On("PUT", e + "employees/{worker}/custom-fit-tests/{id}", r =>
            {
                FitTest("customFitTests", r);
                r.Object["WorkerGuid"] = r["worker"];
                Store.Replace("customFitTests", "Id", r.Object);
                return null;
            });
            On("DELETE", e + "employees/{worker}/custom-fit-tests/{id}", r =>
            {
                Store.Remove("customFitTests", "Id", (string)FitTest("customFitTests", r)["Id"]);
                return null;
            });
            On("PUT", e + "employees/custom-fit-tests/update-products-info", r =>
            {
                foreach (var test in Store.Where("customFitTests", "ProductModelGuid", (string)r.Object["ProductModelGuid"]).ToList())
                {
                    Store.Merge("customFitTests", "Id", (string)test["Id"], new JObject { ["ProductName"] = r.Object["Name"] });
                }
                return null;
            });
            On("GET", e + "fittests/{company}", r => FitTestsPerWorker("fitTests", r["company"]));
            On("GET", e + "customfittests/{company}", r => FitTestsPerWorker("customFitTests", r["company"]));

            const string h = "helix/";
            On("POST", h + "workers", r => Store.Add("helixWorkers", r.Object, "WorkerGuid"));
            On("POST", h + "workers/batch", r =>
            {
                Each(r.Body, x => Store.Add("helixWorkers", x, "WorkerGuid"));
                return null;
            });
            On("PUT", h + "workers/earfit", r =>
            {
                Each(r.Body, x => Upsert("helixWorkers", "WorkerGuid", x));
                return null;
            });
            On("GET", h + "company/{company}/workersCount", r =>
            {
                var workers = Store.Where("helixWorkers", "CompanyGuid", r["company"]).ToList();
                return new
                {
                    TotalCount = workers.Count,
                    ArchivedCount = workers.Count(x => (bool?)x["IsArchived"] == true),
                    InProgramCount = workers.Count(x => (bool?)x["IsInProgram"] == true)
                };
            });
            On("GET", h + "workers/archived/count", r => Store.Where("helixWorkers", "IsArchived", "true").Count());
            On("GET", h + "divisions/{division}/workers/count/inProgram", r =>
                Store.Where("helixWorkers", "DivisionGuid", r["division"]).Count(x => (bool?)x["IsInProgram"] == true));
        }

        private static bool Each(JToken list, Action<JObject> action)
        {
            foreach (JObject item in list as JArray ?? throw new StubException(400, "A list is needed."))
            {
                action(item);
            }
            return true;
        }

        private void SetCustody(string equipmentGuid, string workerGuid)
        {
            if (Store.Find("custody", "EquipmentGuid", equipmentGuid) != null) Store.Remove("custody", "EquipmentGuid", equipmentGuid);
            Store.Add("custody", new JObject { ["EquipmentGuid"] = equipmentGuid, ["WorkerGuid"] = workerGuid }, null);
        }

        // Every condition and and-condition holds, and one of the or-conditions where there are any.
        private static bool Matches(JObject worker, JObject criteria)
        {
            bool Condition(JToken condition) => Holds((string)worker[(string)condition["FieldName"]], (string)condition["OperatorCode"],
                condition["Values"]?.Select(x => (string)x).ToArray() ?? Array.Empty<string>());

            var all = (criteria["Conditions"] ?? new JArray()).Concat(criteria["AndConditions"] ?? new JArray());
            var any = (criteria["OrConditions"] ?? new JArray()).ToList();
            return all.All(Condition) && (any.Count == 0 || any.Any(Condition));
        }

        // Whether the value stands to the values as the search operator asks.
        private static bool Holds(string value, string operatorCode, string[] values) => operatorCode switch
        {
            "EQUALTO" or "ANDEQUALTO" or "OREQUALTO" => values.Contains(value, StringComparer.OrdinalIgnoreCase),
            "NOTEQUALTO" or "ANDNOTEQUALTO" => !values.Contains(value, StringComparer.OrdinalIgnoreCase),
            "LESSTHAN" => string.CompareOrdinal(value, values.FirstOrDefault()) < 0,
            "GREATERTHAN" => string.CompareOrdinal(value, values.FirstOrDefault()) > 0,
            _ => throw new StubException(400, "Unknown operator " + operatorCode)
        };

        private JObject FitTest(string kind, StubRequest r) =>
            Store.Where(kind, "WorkerGuid", r["worker"]).FirstOrDefault(x => Store.Same(x["Id"], r["id"]))
            ?? throw new StubException(404, "The worker has no such fit test.");

        private IEnumerable<object> FitTestsPerWorker(string kind, string companyGuid) => Store.All(kind)
            .GroupBy(x => (string)x["WorkerGuid"])
            .Where(g => Store.Where("earfitEmployees", "WorkerGuid", g.Key).Concat(Store.Where("workers", "WorkerGuid", g.Key))
                .Any(x => Store.Same(x["CompanyGuid"], companyGuid)))
            .Select(g => new { WorkerGuid = g.Key, FitTestCount = g.Count() });
    }
}
