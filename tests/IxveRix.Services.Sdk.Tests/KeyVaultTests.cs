using System.Configuration;
using IxveRix.Services.Sdk.Helpers;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // K1: KeyVaultHelper reads the secrets of the stand-in vault named by the KeyVaultUrl setting.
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
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove("KeyVaultUrl");
            configuration.AppSettings.Settings.Add("KeyVaultUrl", _backend.Root);
            configuration.Save();
            ConfigurationManager.RefreshSection("appSettings");

            Assert.Equal("storage-key-3", KeyVaultHelper.GetKeyValue("StorageKey"));
            Assert.Equal("db-secret-1", KeyVaultHelper.GetKeyValue("DatabasePassword"));
            Assert.Throws<ConfigurationErrorsException>(() => KeyVaultHelper.GetKeyValue("Missing"));
        }
    }
}
