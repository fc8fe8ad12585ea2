// Stand-in for the IxveRix back-end services (and Azure Key Vault): one web server that keeps in
// memory what it is sent and answers every route the SDK calls from that state.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        public sealed class Session
        {
            public JObject User { get; set; }

            public string CompanyGuid { get; set; }

            public string DeviceSerial { get; set; }
        }

        private sealed class Route
        {
            public string Method { get; set; }

            public string[] Pattern { get; set; }

            public Func<StubRequest, object> Handler { get; set; }

            public bool Anonymous { get; set; }
        }

        private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private static readonly string[] Prefixes =
            { "authorization", "company", "worker", "product", "equipment", "earfit", "helix", "device", "app", "diagnostic", "dosimeter" };

        private readonly List<Route> _routes = new List<Route>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly object _lock = new object();

        public Store Store { get; } = new Store();

        public JObject Seed { get; }

        public BackendStub()
        {
            Seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            foreach (var kind in Seed.Properties().Where(x => x.Value is JArray))
            {
                foreach (JObject item in kind.Value)
                {
                    Store.Add(kind.Name, (JObject)item.DeepClone(), null);
                }
            }

            foreach (string prefix in Prefixes)
            {
                On("GET", prefix + "/Heartbeat", r => null, anonymous: true);
                On("GET", prefix + "/whoami", r => new { Name = prefix, Version = typeof(BackendStub).Assembly.GetName().Version.ToString() });
            }

            AddAuthorizationRoutes();
            AddCompanyRoutes();
            AddWorkerRoutes();
            AddProductRoutes();
            AddEquipmentRoutes();
            AddKeyVaultRoutes();
        }

        public static WebApplication Create(string[] args, BackendStub backend = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            backend ??= new BackendStub();
            app.Map("/{**path}", backend.HandleAsync);
            return app;
        }

        private void On(string method, string pattern, Func<StubRequest, object> handler, bool anonymous = false)
        {
            _routes.Add(new Route { Method = method, Pattern = pattern.Split('/'), Handler = handler, Anonymous = anonymous });
        }

        // Create, update, get and delete of one kind, as most services route them.
        private void Crud(string resource, string kind, string idField, bool intId = false)
        {
            On("POST", resource, r => Store.Add(kind, r.Object, idField, intId));
            On("PUT", resource, r => Store.Merge(kind, idField, (string)r.Object[idField], r.Object) != null);
            On("GET", resource + "/{id}", r => Store.Get(kind, idField, r["id"]));
            On("DELETE", resource + "/{id}", r => { Store.Remove(kind, idField, r["id"]); return true; });
        }

        // Replaces the stored entity with the same id, or stores it as new.
        private JObject Upsert(string kind, string idField, JObject value, bool intId = false)
        {
            if (Store.Find(kind, idField, (string)value[idField]) == null) Store.Add(kind, value, idField, intId);
            else Store.Replace(kind, idField, value);
            return value;
        }

        private string NewToken(JObject user, string companyGuid = null, string deviceSerial = null)
        {
            string token = Guid.NewGuid().ToString("N");
            _sessions[token] = new Session { User = user, CompanyGuid = companyGuid ?? (string)user["CompanyGuid"], DeviceSerial = deviceSerial };
            return token;
        }

        private async Task HandleAsync(HttpContext context)
        {
            var request = context.Request;
            string[] segments = request.Path.Value.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            var stubRequest = new StubRequest { Root = $"{request.Scheme}://{request.Host}/", Query = request.Query };
            object answer;
            int status = 200;
            try
            {
                if (request.HasFormContentType)
                {
                    stubRequest.Form = await request.ReadFormAsync();
                }
                else
                {
                    string text = await new StreamReader(request.Body).ReadToEndAsync();
                    stubRequest.Body = text.Length == 0 ? null : JsonConvert.DeserializeObject<JToken>(text, ReadSettings);
                }

                lock (_lock)
                {
                    answer = Answer(request, segments, stubRequest);
                    if (answer != null && answer is not ValueTuple<byte[], string>) answer = JsonConvert.SerializeObject(answer);
                }
            }
            catch (StubException e)
            {
                status = e.Status;
                answer = e.Message;
            }
            catch (JsonException e)
            {
                status = 400;
                answer = e.Message;
            }

            context.Response.StatusCode = status;
            if (status != 200)
            {
                context.Response.ContentType = "text/plain";
                await context.Response.WriteAsync((string)answer);
            }
            else if (answer is ValueTuple<byte[], string> file)
            {
                context.Response.ContentType = file.Item2;
                await context.Response.Body.WriteAsync(file.Item1);
            }
            else if (answer != null)
            {
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync((string)answer);
            }
        }

        private object Answer(HttpRequest request, string[] segments, StubRequest stubRequest)
        {
            Route route = null;
            foreach (var candidate in _routes.Where(x => x.Method == request.Method && x.Pattern.Length == segments.Length))
            {
                bool matches = candidate.Pattern.Zip(segments).All(x => x.First.StartsWith('{') || string.Equals(x.First, x.Second, StringComparison.OrdinalIgnoreCase));
                if (matches && (route == null || Literals(candidate) > Literals(route)))
                {
                    route = candidate;
                }
            }
            if (route == null)
            {
                throw new StubException(404, $"No route {request.Method} {request.Path}.");
            }

            stubRequest.Values = route.Pattern.Zip(segments).Where(x => x.First.StartsWith('{')).ToDictionary(x => x.First.Trim('{', '}'), x => x.Second);
            string authorization = request.Headers.Authorization;
            if (authorization != null && authorization.StartsWith("Bearer "))
            {
                stubRequest.Token = authorization.Substring(7);
                stubRequest.Session = _sessions.GetValueOrDefault(stubRequest.Token);
            }
            if (!route.Anonymous && stubRequest.Session == null)
            {
                throw new StubException(401, "A live bearer token is needed.");
            }
            return route.Handler(stubRequest);
        }

        private static int Literals(Route route) => route.Pattern.Count(x => !x.StartsWith('{'));
    }
}
