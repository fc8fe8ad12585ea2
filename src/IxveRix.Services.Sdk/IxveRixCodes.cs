/*
 * Groups string codes for property, attribute, user status, operator, worker-field and product
 * categories in nested static classes, each a get-only property returning a literal. ProductTypes
 * also classifies a product code: earmuffs by suffix, foam and banded earplugs by exact match.
 */
namespace IxveRix.Services.Sdk
{
    public static class IxveRixCodes
    {
        public static class PropertyTypes
        {
            public static string Nrr => "NRR";
        }

        public static class AttributeTypes
        {
            public static string HearingFeatures => "HEARING";
            public static string Country => "COUNTRY";
        }

        public static class UserActiveStatus
        {
            public static string Active => "Y";
            public static string InActive => "N";
        }

        public static class OperatorCode
        {
            public static string EqualTo => "EQUALTO";
            public static string NotEqualTo => "NOTEQUALTO";
            public static string AndEqualTo => "ANDEQUALTO";
            public static string OrEqualTo => "OREQUALTO";
            public static string AndNotEqualTo => "ANDNOTEQUALTO";
            public static string LessThan => "LESSTHAN";
            public static string GreaterThan => "GREATERTHAN";
        }

        public static class WorkerFields
        {
            public static string Id => "WorkerGuid";
            public static string EmployeeId => "Identifier";
        }

        public static class ProductTypes
        {
            public static string HearingProtector => "HEARINGPROTECTION";
            public static string BandedEarplugs => "BANDEDEARPLUGS";
            public static string HardHatEarmuffs => "HARDHATEARMUFFS";
            public static string NeckBandEarmuffs => "NECKBANDEARMUFFS";
            public static string HeadbandEarmuffs => "HEADBANDEARMUFFS";
            public static string DisposableFoamEarplugs => "FOAMEARPLUGS";
            public static string PushToFitEarplugs => "PUSHEARPLUGS";
            public static string ReusableEarplugs => "REUSABLEEARPLUGS";

            /// <summary>
            /// Null, empty or whitespace input returns false before EndsWith runs; the
            /// case-sensitive, current-culture suffix test accepts HARDHATEARMUFFS,
            /// NECKBANDEARMUFFS and HEADBANDEARMUFFS but rejects HEARINGPROTECTION and lowercase
            /// hardhatearmuffs.
            /// </summary>
            public static bool IsEarmuff(string code)
            {
                return !string.IsNullOrWhiteSpace(code) && code.EndsWith("EARMUFFS");
            }

            /// <summary>
            /// String == is ordinal and case-sensitive, so null or differently cased codes return
            /// false.
            /// </summary>
            public static bool IsDisposableFoamEarplug(string code)
            {
                return code == DisposableFoamEarplugs;
            }

            /// <summary>
            /// Same exact match against BANDEDEARPLUGS; PUSHEARPLUGS and REUSABLEEARPLUGS return
            /// false.
            /// </summary>
            public static bool IsBandedProtector(string code)
            {
                return code == BandedEarplugs;
            }

        }
    }
}
