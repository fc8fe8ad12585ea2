// Stand-in for the IxveRix Authorization service: users, tokens, modules, roles, EULAs and devices.
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private const string DeviceApproverRole = "ClientSystemAdmin";

        private readonly Dictionary<string, JObject> _accessCodes = new Dictionary<string, JObject>();

        private void AddAuthorizationRoutes()
        {
            const string a = "authorization/";
            On("POST", a + "Login", r => SignIn(r.Object), anonymous: true);
            On("POST", a + "Logout", r => { _sessions.Remove(_sessions.First(x => x.Value == r.Session).Key); return null; });
            On("GET", a + "AccessCode", r =>
            {
                string code = Guid.NewGuid().ToString("N");
                _accessCodes[code] = r.User;
                return code;
            });
            On("POST", a + "Token/{code}", r => _accessCodes.Remove(r["code"], out var user)
                ? NewToken(user) : throw new StubException(401, "Unknown access code."), anonymous: true);
            On("POST", a + "SystemUser", r => (string)SignIn(r.Object)["Token"], anonymous: true);
            On("GET", a + "ChildCompanyToken/{company}", r => UserChildCompanies(r.User).Any(x => Store.Same(x, r["company"]))
                ? NewToken(r.User, r["company"]) : throw new StubException(404, "Not a child company of the user."));
            On("POST", a + "DeviceLogin", r =>
            {
                var user = SignIn(r.Object);
                _sessions[(string)user["Token"]].DeviceSerial = (string)r.Object["DeviceSerial"];
                return user;
            }, anonymous: true);
            On("GET", a + "TokenIsValid", r => (string)r.User["Username"]);
            On("POST", a + "ValidateDeviceToken", r =>
                _sessions.TryGetValue((string)r.Object["DeviceToken"] ?? "", out var device) && Store.Same(r.Object["DeviceSerial"], device.DeviceSerial)
                    ? (string)device.User["Username"] : throw new StubException(401, "The device token is not valid for this device."));
            On("PUT", a + "ClearUserLockout/{id}", r => Store.Merge("users", "Id", r["id"], new JObject { ["LockedOut"] = false }) != null);

            On("POST", a + "CurrentUser", r => Public(r.User));
            On("GET", a + "User/{name}", r => Public(Store.Get("users", "Username", r["name"])));
            On("GET", a + "UserById/{id}", r => Public(Store.Get("users", "Id", r["id"])));
            On("POST", a + "UserList", r => Users(r.Session.CompanyGuid, true));
            On("POST", a + "UserList/{company}", r => Users(r["company"], true));
            On("POST", a + "UserListFull", r => Users(r.Session.CompanyGuid, false));
            On("POST", a + "UserListAll/{company}", r => Users(r["company"], false));
            On("POST", a + "UsersByRoles", r => Store.All("users")
                .Where(u => u["Roles"].Any(role => r.Array.Any(x => Store.Same(role, (string)x)))).Select(Public));
            On("POST", a + "User", r => AddUser(r.Object));
            On("POST", a + "DeprecatedUser", r => AddUser(r.Object));
            On("PUT", a + "User", r => UpdateUser(r.Object));
            On("PUT", a + "UserAccount", r => UpdateUser(r.Object));
            On("POST", a + "EnterpriseClientUserList", r => Store.All("users")
                .Where(u => Store.Same(u["CompanyGuid"], r.Session.CompanyGuid) || UserChildCompanies(r.User).Any(c => Store.Same(c, (string)u["CompanyGuid"])))
                .Select(Public));
            On("POST", a + "UserChildCompanyList/{id}", r => UserChildCompanies(Store.Get("users", "Id", r["id"]))
                .Select(c => new { CompanyGuid = c, Name = (string)Store.Find("companies", "Id", (string)c)?["Name"] }));
            On("PUT", a + "UserChildCompanies/{id}", r => Change("users", "Id", r["id"], new JObject { ["ChildCompanies"] = r.Body }));
            On("POST", a + "IamsDeviceApproverList/{company}", r => Store.Where("users", "CompanyGuid", r["company"])
                .Where(u => u["Roles"].Any(x => Store.Same(x, DeviceApproverRole))).Select(Public));
            On("PUT", a + "UserLanguage/{id}/{culture}", r => Change("users", "Id", r["id"], new JObject { ["LanguageCultureCode"] = r["culture"] }));
            On("GET", a + "metrics/user", r => new
            {
                UserCount = Store.All("users").Count(),
                ActiveUserCount = Store.Where("users", "ActiveStatus", "Y").Count()
            });

            On("POST", a + "ForgotUserName", r =>
            {
                var user = Store.Get("users", "Username", (string)r.Object["Email"]);
                return Mail((string)user["Username"], "Your user name", (string)user["Username"]);
            }, anonymous: true);
            On("PUT", a + "Password", r =>
            {
                var user = Store.Get("users", "Username", (string)r.Object["Username"]);
                if ((string)user["Password"] != (string)r.Object["Password"]) throw new StubException(400, "The password is wrong.");
                return SetPassword(user, r.Object);
            });
            On("PUT", a + "PasswordWithToken", r =>
            {
                var user = Store.Find("users", "ResetToken", r.Token) ?? throw new StubException(401, "The password recovery token is not valid.");
                SetPassword(user, r.Object);
                return Change("users", "Id", (string)user["Id"], new JObject { ["ResetToken"] = null });
            }, anonymous: true);
            On("PUT", a + "ForgotPassword/{name}", r => SendResetLink(r["name"], null), anonymous: true);
            On("POST", a + "ForgotPasswordSendLink/{name}/{module}", r => SendResetLink(r["name"], r["module"]), anonymous: true);
            On("POST", a + "ValidatePasswordLink/{name}/{token}", r =>
                Store.Same(Store.Get("users", "Username", r["name"])["ResetToken"], r["token"]) ? null : throw new StubException(400, "The link is not valid."),
                anonymous: true);

            On("GET", a + "ModulesByCode/{code}", r => Store.Get("modules", "Code", r["code"]));
            On("POST", a + "ModulesForUser", r => CompanyModules(r.Session.CompanyGuid));
            On("POST", a + "ModulesForCompany/{company}", r => CompanyModules(r["company"]));
            On("POST", a + "AllModules", r => Store.All("modules"));
            On("POST", a + "ModuleCompany/{code}/{company}", r =>
            {
                Store.Get("modules", "Code", r["code"]);
                return Store.Add("companyModules", new JObject { ["ModuleCode"] = r["code"], ["CompanyGuid"] = r["company"] }, "Id", intId: true);
            });
            On("DELETE", a + "ModuleCompany/{code}/{company}", r =>
            {
                var link = Store.Where("companyModules", "CompanyGuid", r["company"]).FirstOrDefault(x => Store.Same(x["ModuleCode"], r["code"]))
                    ?? throw new StubException(404, "The company has not that module.");
                Store.Remove("companyModules", "Id", (string)link["Id"]);
                return true;
            });
            On("POST", a + "UserRoles", r => Store.All("roles"));
            On("POST", a + "RolesForUser/{id}", r => Store.All("roles")
                .Where(x => Store.Get("users", "Id", r["id"])["Roles"].Any(c => Store.Same(c, (string)x["Code"]))));
            On("POST", a + "RolesForCompany/{company}", r => Store.All("roles")
                .Where(x => CompanyModules(r["company"]).Any(m => Store.Same(m["Code"], (string)x["ModuleCode"]))));
            On("POST", a + "RolesForModule/{code}", r => Store.Where("roles", "ModuleCode", r["code"]));

            On("GET", a + "EulasToApproveForUser/{id}", r => new { Eulas = EulasToApprove(Store.Get("users", "Id", r["id"])) });
            On("GET", a + "EulasToApproveForUser", r => new { Eulas = EulasToApprove(r.User) });
            On("GET", a + "EulasToViewForUser/{id}", r => new { Eulas = Store.All("eulas").Where(e => Accepted(Store.Get("users", "Id", r["id"]), e)) });
            On("GET", a + "EulasToView", r => new { Eulas = Store.All("eulas").Where(e => Accepted(r.User, e)) });
            On("POST", a + "AcceptEula/{user}/{eula}/{version}", r =>
            {
                Store.Get("users", "Id", r["user"]);
                var eula = Store.Get("eulas", "EulaId", r["eula"]);
                if (!Store.Same(eula["Version"], r["version"])) throw new StubException(400, "No such version of the EULA.");
                Store.Add("eulaAcceptances", new JObject { ["UserId"] = r["user"], ["EulaId"] = eula["EulaId"], ["Version"] = r["version"] }, null);
                return true;
            });
            On("POST", a + "EulaNotificationList", r => (bool?)r.User["EulaNotificationOff"] == true
                ? new List<JObject>() : EulasToApprove(r.User));
            On("POST", a + "TurnOffSendEulaNotification", r => Store.Merge("users", "Id", (string)r.User["Id"], new JObject { ["EulaNotificationOff"] = true }) != null);

            On("GET", a + "AuthChangedList/{ticks}", r => new
            {
                SyncDate = DateTime.UtcNow,
                Users = Changes("users", r["ticks"], ("UserGuid", "Id"), ("CompanyGuid", "CompanyGuid"))
            });
            On("GET", a + "AuthChangedList/{ticks}/{module}", r => new
            {
                SyncDate = DateTime.UtcNow,
                Users = Changes("users", r["ticks"], ("UserGuid", "Id"), ("CompanyGuid", "CompanyGuid"))
                    .Where(u => CompanyModules((string)u["CompanyGuid"]).Any(m => Store.Same(m["Code"], r["module"])))
            });
            On("GET", a + "DomainByCompany/{company}", r => new
            {
                CompanyGuid = r["company"],
                Domain = Store.Where("users", "CompanyGuid", r["company"]).Select(Domain).FirstOrDefault(x => x != null)
                    ?? throw new StubException(404, "The company has no domain.")
            });
            On("GET", a + "ObfuscatedDomains", r => Store.All("users").Select(Domain).Where(x => !string.IsNullOrEmpty(x)).Distinct()
                .Select(x =>
                {
                    int dot = x.LastIndexOf('.') > 0 ? x.LastIndexOf('.') : x.Length;
                    return new { Domain = x[0] + new string('*', dot - 1) + x.Substring(dot) };
                }), anonymous: true);
            On("GET", a + "Device/{serial}", r => Store.Get("devices", "DeviceSerial", r["serial"]));
            On("POST", a + "Device", r => Upsert("devices", "DeviceSerial", r.Object) != null);
            On("GET", a + "Device/{company}/{product}", r => Store.Where("devices", "CompanyGuid", r["company"]).Where(x => Store.Same(x["ProductId"], r["product"])));
            On("GET", a + "CompanyByUser/{name}/{module}", r =>
            {
                string company = (string)Store.Get("users", "Username", r["name"])["CompanyGuid"];
                return CompanyModules(company).Any(m => Store.Same(m["Code"], r["module"])) ? company : throw new StubException(404, "The user's company has not that module.");
            });
        }

        private JObject SignIn(JObject credentials)
        {
            var user = Store.Find("users", "Username", (string)credentials["Username"]);
            if (user == null || (string)user["Password"] != (string)credentials["Password"] || (string)user["ActiveStatus"] == "N")
            {
                throw new StubException(401, "The user name or password is wrong.");
            }
            var answer = Public(user);
            answer["Token"] = NewToken(user);
            return answer;
        }

        private static JObject Public(JObject user)
        {
            var answer = (JObject)user.DeepClone();
            answer.Remove("Password");
            answer.Remove("ResetToken");
            return answer;
        }

        private IEnumerable<JObject> Users(string companyGuid, bool activeOnly) =>
            Store.Where("users", "CompanyGuid", companyGuid).Where(x => !activeOnly || (string)x["ActiveStatus"] != "N").Select(Public);

        private static IEnumerable<JToken> UserChildCompanies(JObject user) => user["ChildCompanies"] as JArray ?? new JArray();

        private JToken AddUser(JObject user)
        {
            if (string.IsNullOrWhiteSpace((string)user["Username"])) throw new StubException(400, "A user name is needed.");
            if (Store.Find("users", "Username", (string)user["Username"]) != null) throw new StubException(409, "The user name is taken.");
            user["ActiveStatus"] ??= "Y";
            user["Roles"] ??= new JArray();
            return Store.Add("users", user, "Id");
        }

        private object UpdateUser(JObject fields)
        {
            string id = (string)fields["UserGuid"];
            fields.Remove("UserGuid");
            return Change("users", "Id", id, fields);
        }

        private object SetPassword(JObject user, JObject passwordData)
        {
            if (string.IsNullOrWhiteSpace((string)passwordData["NewPassword"])) throw new StubException(400, "A new password is needed.");
            return Change("users", "Id", (string)user["Id"], new JObject { ["Password"] = passwordData["NewPassword"] });
        }

        private object SendResetLink(string userName, string moduleCode)
        {
            string resetToken = Guid.NewGuid().ToString("N");
            Store.Merge("users", "Id", (string)Store.Get("users", "Username", userName)["Id"], new JObject { ["ResetToken"] = resetToken });
            return Mail(userName, "Reset your password " + moduleCode, resetToken);
        }

        // Copies the fields onto the stored entity; answers no content.
        private object Change(string kind, string idField, string id, JObject fields)
        {
            Store.Merge(kind, idField, id, fields);
            return null;
        }

        private object Mail(string to, string subject, string body)
        {
            Store.Add("mails", new JObject { ["To"] = to, ["Subject"] = subject, ["Body"] = body }, null);
            return null;
        }

        private IEnumerable<JObject> CompanyModules(string companyGuid) =>
            Store.Where("companyModules", "CompanyGuid", companyGuid).Select(x => Store.Find("modules", "Code", (string)x["ModuleCode"])).Where(x => x != null);

        private bool Accepted(JObject user, JObject eula) => Store.Where("eulaAcceptances", "UserId", (string)user["Id"])
            .Any(x => Store.Same(x["EulaId"], (string)eula["EulaId"]) && Store.Same(x["Version"], (string)eula["Version"]));

        private List<JObject> EulasToApprove(JObject user) => Store.All("eulas").Where(e => !Accepted(user, e)).ToList();

        private static string Domain(JObject user)
        {
            string name = (string)user["Username"];
            int at = name?.IndexOf('@') ?? -1;
            return at < 0 ? null : name.Substring(at + 1);
        }

        // The entities of a kind changed after the ticks, in the shape of their *SyncDto.
        private IEnumerable<JObject> Changes(string kind, string ticks, params (string SyncField, string Field)[] fields) =>
            Store.ChangedSince(kind, long.TryParse(ticks, out long since) && since >= 0 && since <= DateTime.MaxValue.Ticks
                ? new DateTime(since, DateTimeKind.Utc) : throw new StubException(400, "The ticks are not a time.")).Select(entry =>
            {
                var sync = new JObject { ["Type"] = entry.Change };
                foreach (var (syncField, field) in fields.Where(x => entry.Value[x.Field] is JValue { Type: not JTokenType.Null }))
                {
                    sync[syncField] = entry.Value[field];
                }
                return sync;
            });
    }
}
