/*
 * Lists authorization roles; each member's value is its position counting from zero, so reordering
 * them changes their numbers.
 */
using System.ComponentModel;

namespace IxveRix.Services.Sdk.Services.Authorization
{
    public enum UserRole
    {
        ClientSystemAdmin,
        ClientUserAdmin,
        OrganisationUser,
        /// <summary>
        /// This attribute gives the member a description text that differs from its name.
        /// </summary>
        [Description("3MAdmin")]
        ThreeMAdmin,
        OrganisationAdmin,
        HelixAdmin,
        HelixUser,
        SuperClient,
        HelixEnterpriseUser,
        SuperClientAdmin
    }
}
