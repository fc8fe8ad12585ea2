/*
 * Bundles a CountryName with three separate version strings, one each for client, languages and
 * products. The versions are plain strings and are never parsed here.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit.Artifacts
{
    public class GetEARfitVersionDto
    {
        public string CountryName { get; set; }

        public string ClientVersion { get; set; }

        public string LanguagesVersion { get; set; }

        public string ProductsVersion { get; set; }
    }
}
