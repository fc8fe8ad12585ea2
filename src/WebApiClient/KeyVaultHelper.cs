/*
 * Loads every secret from an Azure Key Vault into a static in-memory map on first use and serves
 * all later lookups from that map. The vault address and the client credentials come from app
 * settings, cached in static fields the first time they are read. Authentication goes through the
 * KeyVaultClient callback, which requests a token with those credentials.
 */
using Microsoft.Azure.KeyVault;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System;
using System.Configuration;
using System.Collections.Concurrent;
using System.Linq;

namespace IxveRix.Services.Sdk.Helpers
{
    public class KeyVaultHelper
    {
        private static string _appClientId;
        private static string _appClientSecret;
        private static string _keyVaultUrl;
        private static ConcurrentDictionary<string, string> _secretsDictionary;
        private static readonly object _secretsLock = new object();


        /// <summary>
        /// An empty or missing setting is not cached, so the setting is read again on the next
        /// access.
        /// </summary>
        private static string AppClientSecret
        {
            get
            {
                if (string.IsNullOrEmpty(_appClientSecret))
                {
                    _appClientSecret = GetConfigKeyValue("AppClientSecret");
                }
                return _appClientSecret;
            }
        }

        private static string KeyVaultUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_keyVaultUrl))
                {
                    _keyVaultUrl = GetConfigKeyValue("KeyVaultUrl");
                }
                return _keyVaultUrl;
            }
        }

        private static string AppClientId
        {
            get
            {
                if (string.IsNullOrEmpty(_appClientId))
                {
                    _appClientId = GetConfigKeyValue("AppClientId");
                }
                return _appClientId;
            }
        }

        /// <summary>
        /// The lock ensures only one thread loads the secrets. Later reads happen outside the lock
        /// against the fully built map. An empty vault leaves the map empty, so each call reloads
        /// the vault and then throws.
        /// </summary>
        public static string GetKeyValue(string key)
        {
            lock (_secretsLock)
            {
                if (_secretsDictionary == null || !_secretsDictionary.Any())
                {
                    GetSecrets();
                }
            }

            if (_secretsDictionary == null || !_secretsDictionary.Any())
            {
                throw new ConfigurationErrorsException("Unable to access key vault");
            }

            // Key lookup is case-sensitive, since the map uses the default string comparer.
            if (!_secretsDictionary.ContainsKey(key))
            {
                throw new ConfigurationErrorsException("Key " + key + " not found in key vault");
            }

            return _secretsDictionary[key];
        }

        /// <summary>
        /// The map is built locally and published only after every page succeeds, so a failure
        /// part-way leaves the previous state in place. Each call to NextPageLink fetches the next
        /// page until none remains.
        /// </summary>
        private static void GetSecrets()
        {
            var secretsDictionary = new ConcurrentDictionary<string, string>();
            var kv = new KeyVaultClient(GetAccessTokenAsync);
            var result = kv.GetSecretsAsync(KeyVaultUrl).GetAwaiter().GetResult();
            AddItemsToDictionaryUsingClient(kv, result, secretsDictionary);

            while (!string.IsNullOrEmpty(result.NextPageLink))
            {
                result = kv.GetSecretsNextAsync(result.NextPageLink).GetAwaiter().GetResult();
                AddItemsToDictionaryUsingClient(kv, result, secretsDictionary);
            }

            _secretsDictionary = secretsDictionary;
        }

        /// <summary>
        /// Fetches each secret's value with its own request. If two secrets share a name, TryAdd
        /// keeps the first one.
        /// </summary>
        private static void AddItemsToDictionaryUsingClient(KeyVaultClient kv, Microsoft.Rest.Azure.IPage<Microsoft.Azure.KeyVault.Models.SecretItem> items, ConcurrentDictionary<string, string> secretsDictionary)
        {
            foreach (var item in items)
            {
                var secretIdentifier = item.Identifier;
                var task = kv.GetSecretAsync(secretIdentifier.ToString());
                secretsDictionary.TryAdd(secretIdentifier.Name, task.Result.Value);
            }
        }

        private static async System.Threading.Tasks.Task<string> GetAccessTokenAsync(string authority, string resource, string scope)
        {
            var authResult = await new AuthenticationContext(authority, TokenCache.DefaultShared).AcquireTokenAsync(resource, new ClientCredential(AppClientId, AppClientSecret));
            return authResult.AccessToken;
        }

        /// <summary>
        /// A missing setting yields an empty string rather than null.
        /// </summary>
        private static string GetConfigKeyValue(string settingName)
        {
            try
            {
                return ConfigurationManager.AppSettings[settingName] ?? string.Empty;
            }
            catch (Exception exception)
            {
                throw new ConfigurationErrorsException("Unable to read app setting " + settingName, exception);
            }
        }

    }
}
