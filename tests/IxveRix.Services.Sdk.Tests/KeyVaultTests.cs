using System;
using System.Configuration;
using IxveRix.Services.Sdk.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // K1: KeyVaultHelper reads the secrets of the stand-in vault named by the KeyVaultUrl setting,
    // also after a load that failed part way.
    public class KeyVaultTests : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _backend;

        public KeyVaultTests(BackendFixture backend)
        {
            _backend = backend;
        }

        [Fact]
        public void SecretsComeBackByNameAndAMissingKeyIsAConfigurationError()
        {
            // Remove comes before Add so the setting holds only this root, since Add on an
            // existing key joins the values; RefreshSection makes the next read see the saved file
            // rather than the cached section.
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove("KeyVaultUrl");
            configuration.AppSettings.Settings.Add("KeyVaultUrl", _backend.Root);
            configuration.Save();
            ConfigurationManager.RefreshSection("appSettings");

            // A secret the vault lists but fails to hand out fails the first load; once it is gone,
            // the next call loads every secret again.
            var secrets = (JObject)_backend.Backend.Seed["secrets"];
            // Listed after DatabasePassword, so the first load fails once earlier secrets have
            // already been read.
            secrets.Property("DatabasePassword").AddAfterSelf(new JProperty("Rotating/1", "old"));
            Assert.ThrowsAny<Exception>(() => KeyVaultHelper.GetKeyValue("StorageKey"));
            secrets.Remove("Rotating/1");

            Assert.Equal("storage-key-3", KeyVaultHelper.GetKeyValue("StorageKey"));
            Assert.Equal("db-secret-1", KeyVaultHelper.GetKeyValue("DatabasePassword"));
            // An unknown name throws ConfigurationErrorsException specifically.
            Assert.Throws<ConfigurationErrorsException>(() => KeyVaultHelper.GetKeyValue("Missing"));
        }
    }
}
