namespace IxveRix.Services.Sdk.DTO.EARfit
{
    /// <summary>
    /// Holds a set of URL strings for client links.
    /// </summary>
    public class LinksSummaryDto
    {
        /// <summary>
        /// Only HCPMInfoUrl gets a preset value; every other URL is null until set. A serializer
        /// that builds this object through the parameterless constructor and finds no value for
        /// HCPMInfoUrl keeps the preset.
        /// </summary>
        public LinksSummaryDto()
        {
            HCPMInfoUrl = "https://www.vendor.example/en_US/worker-health-safety-us/solutions/hearing-conservation/program-manager/";
        }

        public string PersonalProtectiveEquipmentUrl { get; set; }

        public string HearingProtectionFacebookUrl { get; set; }

        public string HearingProtectionLinkedInUrl { get; set; }

        public string NewUserUrl { get; set; }

        public string UserRegistrationUrl { get; set; }

        public string PrivacyPolicyUrl { get; set; }

        public string UserManualUrl { get; set; }

        public string MoreFAQsUrl { get; set; }

        public string AnsiS1271InfoUrl { get; set; }

        public string HCPMInfoUrl { get; set; }

        public string HowToVideoFeedUrl { get; set; }

        public string FaqFeedUrl { get; set; }
    }
}
