// Stand-in back end: what a route handler is told of the request it answers.
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed class StubRequest
    {
        public Dictionary<string, string> Values { get; set; }

        public string this[string name] => Values[name];

        public JToken Body { get; set; }

        public JObject Object => Body as JObject ?? throw new StubException(400, "A JSON object body is needed.");

        public JArray Array => Body as JArray ?? throw new StubException(400, "A JSON list body is needed.");

        public IFormCollection Form { get; set; }

        public IQueryCollection Query { get; set; }

        public string Token { get; set; }

        public BackendStub.Session Session { get; set; }

        public JObject User => Session.User;

        public string Root { get; set; }
    }
}
