// Stand-in storage of the IxveRix back end: every kind of entity kept in memory as JSON.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed class Store
    {
        public sealed class Entry
        {
            public JObject Value { get; set; }

            public DateTime Changed { get; set; }

            public string Change { get; set; }
        }

        private readonly Dictionary<string, List<Entry>> _kinds = new Dictionary<string, List<Entry>>();

        public List<Entry> Entries(string kind)
        {
            if (!_kinds.TryGetValue(kind, out var entries))
            {
                _kinds[kind] = entries = new List<Entry>();
            }
            return entries;
        }

        public IEnumerable<JObject> All(string kind) => Entries(kind).Where(x => x.Change != "Delete").Select(x => x.Value);

        public IEnumerable<JObject> Where(string kind, string field, string value) => All(kind).Where(x => Same(x[field], value));

        public JObject Find(string kind, string field, string value) => Where(kind, field, value).FirstOrDefault();

        public JObject Get(string kind, string field, string value) =>
            Find(kind, field, value) ?? throw new StubException(404, $"No {kind} with {field} {value}.");

        // Stores the entity, giving it a new id (Guid, or the next int) when it has none; answers the id.
        public JToken Add(string kind, JObject value, string idField, bool intId = false)
        {
            if (value == null) throw new StubException(400, "The body is missing.");
            if (idField != null && IsEmpty(value[idField]))
            {
                value[idField] = intId ? Entries(kind).Select(x => (int?)x.Value[idField] ?? 0).DefaultIfEmpty(0).Max() + 1 : Guid.NewGuid();
            }
            Entries(kind).Add(new Entry { Value = value, Changed = DateTime.UtcNow, Change = "Create" });
            return idField == null ? null : value[idField];
        }

        public void Replace(string kind, string idField, JObject value)
        {
            if (value == null) throw new StubException(400, "The body is missing.");
            var entry = Live(kind, idField, value[idField]?.ToString());
            entry.Value = value;
            Touch(entry, "Update");
        }

        // Copies the given fields onto the stored entity.
        public JObject Merge(string kind, string idField, string id, JObject fields)
        {
            var entry = Live(kind, idField, id);
            entry.Value.Merge(fields, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
            Touch(entry, "Update");
            return entry.Value;
        }

        public void Remove(string kind, string idField, string id) => Touch(Live(kind, idField, id), "Delete");

        public IEnumerable<Entry> ChangedSince(string kind, DateTime since) => Entries(kind).Where(x => x.Changed > since);

        public static bool Same(JToken token, string value) =>
            token != null && token.Type != JTokenType.Null && string.Equals(token.ToString(), value, StringComparison.OrdinalIgnoreCase);

        private static bool IsEmpty(JToken token) =>
            token == null || token.Type == JTokenType.Null || token.ToString() == "" || token.ToString() == "0" || token.ToString() == Guid.Empty.ToString();

        private Entry Live(string kind, string idField, string id) =>
            Entries(kind).FirstOrDefault(x => x.Change != "Delete" && Same(x.Value[idField], id))
            ?? throw new StubException(404, $"No {kind} with {idField} {id}.");

        private static void Touch(Entry entry, string change)
        {
            entry.Changed = DateTime.UtcNow;
            entry.Change = change;
        }
    }
}
