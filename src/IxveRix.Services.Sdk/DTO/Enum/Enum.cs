/*
 * User account kinds and sign-in outcomes used in authentication results.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.Enum
{
    public enum UserType
    {
        TORRADOR                             = 0,
        OpenAuthorization               = 1,
        DatabaseUser                    = 2,
        External                        = 3
    }

    
    /// <summary>
    /// Success is 0, so a default-initialized SignInStatus reads as success; each other member is a
    /// distinct failure or blocked reason.
    /// </summary>
    public enum SignInStatus
    {
        Success = 0,
        LockedOut = 1,
        RequiresTwoFactorAuthentication = 2,
        Failure = 3,
        AccountExpired = 4,
        PasswordExpired = 5,
        CompanyInactive = 6,
        NoRoles = 7,
        NoAccess = 8,
        UserOrPasswordIncorrect = 9
    }

}
