// Stand-in for Azure Key Vault, at the server's root: the secrets of seed.json, two a page.
// It asks for no bearer token: Azure AD's sign-in cannot run here.
using Newtonsoft.Json.Linq;

namespace IxveRix.Backend.Stub
{
    public sealed partial class BackendStub
    {
        private const int SecretsPerPage = 2;

        private void AddKeyVaultRoutes()
        {
            On("GET", "secrets", r =>
            {
                var secrets = ((JObject)Seed["secrets"]).Properties().ToList();
                int page = int.TryParse(r.Query["page"], out int number) ? number : 1;
                var answer = new JObject
                {
                    ["value"] = new JArray(secrets.Skip((page - 1) * SecretsPerPage).Take(SecretsPerPage)
                        .Select(x => new JObject { ["id"] = r.Root + "secrets/" + x.Name }))
                };
                if (page * SecretsPerPage < secrets.Count)
                {
                    answer["nextLink"] = $"{r.Root}secrets?api-version={r.Query["api-version"]}&page={page + 1}";
                }
                return answer;
            }, anonymous: true);
            On("GET", "secrets/{name}", r => new JObject
            {
                ["id"] = r.Root + "secrets/" + r["name"],
                ["value"] = Seed["secrets"][r["name"]] ?? throw new StubException(404, "No secret " + r["name"])
            }, anonymous: true);
        }
    }
}
