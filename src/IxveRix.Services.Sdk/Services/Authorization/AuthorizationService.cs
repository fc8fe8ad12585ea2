/*
 * Client for the authorization service. Each method maps one call onto a relative path, an HTTP
 * method, an optional token and an optional body. It hands these to the inherited SendRequestAsync
 * and returns that task directly without awaiting it. Path segments such as user names, module
 * codes, Guids and tick counts are built by concatenation or interpolation. Login, device login,
 * system user, access code, forgot-username and forgot-password calls pass null or no token, while
 * the rest pass the caller's token; the class declares no fields of its own.
 */
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.Interfaces;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Services.Authorization
{
    public sealed class AuthorizationService : AliveService, IAuthorizationService
    {
        /// <summary>
        /// Passes the base URL straight to the AliveService constructor.
        /// </summary>
        public AuthorizationService(string baseUrl)
            : base(baseUrl)
        {
        }
        /// <summary>
        /// Takes an existing IWebApiClient, so callers can supply their own client instance instead
        /// of a URL.
        /// </summary>
        public AuthorizationService(IWebApiClient apiClient)
           : base(apiClient)
        {
        }

        /// <summary>
        /// Sends the login data as the POST body with a null token and expects the signed-in user
        /// back.
        /// </summary>
        public Task<UserDto> LoginAsync(LoginDataDto loginData)
        {
            return SendRequestAsync<UserDto>("Login", HttpMethod.Post, null, loginData);
        }

        /// <summary>
        /// POST with the token and no body; the returned task carries no result value.
        /// </summary>
        public Task LogoutAsync(string token)
        {
            return SendRequestAsync("Logout", HttpMethod.Post, token);
        }

        /// <summary>
        /// The access code becomes the last path segment, e.g. code ab12 gives Token/ab12. No token
        /// argument is passed, and the new token comes back as a string.
        /// </summary>
        public Task<string> GetTokenByAccessCode(string accessCode)
        {
            string relativeUri = "Token/" + accessCode;
            return SendRequestAsync<string>(relativeUri, HttpMethod.Post);
        }

        public Task<string> GetSystemUserToken(SystemUserRequestDto requestData)
        {
            string relativeUri = "SystemUser";
            return SendRequestAsync<string>(relativeUri, HttpMethod.Post, null, requestData);
        }

        /// <summary>
        /// The Guid is interpolated in its default hyphenated form, e.g.
        /// ChildCompanyToken/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
        /// </summary>
        public Task<string> GetChildCompanyToken(string token, Guid childCompanyId)
        {
            string relativeUri = $"ChildCompanyToken/{childCompanyId}";
            return SendRequestAsync<string>(relativeUri, HttpMethod.Get, token);
        }

        public Task<UserDto> DeviceLoginAsync(DeviceLoginRequestDto deviceData)
        {
            string relativeUri = "DeviceLogin";
            return SendRequestAsync<UserDto>(relativeUri, HttpMethod.Post, null, deviceData);
        }

        /// <summary>
        /// Validity comes back as a string rather than a bool, so callers read the returned text.
        /// </summary>
        public Task<string> TokenIsValidAsync(string token)
        {
            string relativeUri = "TokenIsValid";
            return SendRequestAsync<string>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// The token is sent both as the request token and alongside the device data body.
        /// </summary>
        public Task<string> ValidateDeviceTokenAsync(string token, ValidateDeviceTokenRequestDto validateDeviceData)
        {
            string relativeUri = "ValidateDeviceToken";
            return SendRequestAsync<string>(relativeUri, HttpMethod.Post, token, validateDeviceData);
        }

        /// <summary>
        /// Uses PUT with no body; the user to unlock is identified only by the Guid in the path.
        /// </summary>
        public Task<bool> ClearUserLockout(string token, Guid userId)
        {
            string relativeUri = $"ClearUserLockout/{userId}";
            return SendRequestAsync<bool>(relativeUri, HttpMethod.Put, token);
        }

        public Task<string> GetAccessCode(string token)
        {
            string relativeUri = "AccessCode";
            return SendRequestAsync<string>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// The current user is read with POST and no body; no user id is sent, only the token.
        /// </summary>
        public Task<UserDto> GetCurrentUserAsync(string token)
        {
            return SendRequestAsync<UserDto>("CurrentUser", HttpMethod.Post, token);
        }

        public Task<UserDto> GetUserAsync(string token, string userName)
        {
            string relativeUri = "User/" + userName;
            return SendRequestAsync<UserDto>(relativeUri, HttpMethod.Get, token);
        }

        public Task<UserDto> GetUserByIdAsync(string token, Guid userId)
        {
            string relativeUri = $"UserById/{userId}";
            return SendRequestAsync<UserDto>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// The four user-list calls below all use POST without a body and differ only in path:
        /// UserList, UserList/{companyGuid}, UserListFull and UserListAll/{companyId}.
        /// </summary>
        public Task<IEnumerable<UserDto>> GetActiveCompanyUsers(string token)
        {
            string relativeUri = "UserList";
            return SendRequestAsync<IEnumerable<UserDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserDto>> GetCompanyUsers(string token, Guid companyGuid)
        {
            string relativeUri = $"UserList/{companyGuid}";
            return SendRequestAsync<IEnumerable<UserDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserDto>> GetAllCompanyUsers(string token)
        {
            string relativeUri = "UserListFull";
            return SendRequestAsync<IEnumerable<UserDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserDto>> GetAllUsersByCompanyId(string token, Guid companyId)
        {
            string relativeUri = $"UserListAll/{companyId}";
            return SendRequestAsync<IEnumerable<UserDto>>(relativeUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// The role names list is the request body, and a read-only collection of users comes back.
        /// </summary>
        public Task<IReadOnlyCollection<UserDto>> GetUsersByRolesAsync(string token, List<string> rolesList)
        {
            return SendRequestAsync<IReadOnlyCollection<UserDto>>("UsersByRoles", HttpMethod.Post, token, rolesList);
        }

        public Task<Guid> AddUserAsync(string token, AddUserDto userData)
        {
            return SendRequestAsync<Guid>("User", HttpMethod.Post, token, userData);
        }

        /// <summary>
        /// Posts the same AddUserDto as AddUserAsync but to DeprecatedUser; both return the new
        /// user's Guid.
        /// </summary>
        public Task<Guid> AddUserDeprecatedAsync(string token, AddUserDto userData)
        {
            return SendRequestAsync<Guid>("DeprecatedUser", HttpMethod.Post, token, userData);
        }

        public Task UpdateUserAsync(string token, UpdateUserDto userData)
        {
            return SendRequestAsync("User", HttpMethod.Put, token, userData);
        }

        public Task UpdateUserAccountAsync(string token, UpdateUserDto userData)
        {
            return SendRequestAsync("UserAccount", HttpMethod.Put, token, userData);
        }

        /// <summary>
        /// Shares PUT User with UpdateUserAsync; only the body type, UpdateUserActiveStatusDto
        /// instead of UpdateUserDto, tells the two requests apart.
        /// </summary>
        public Task UpdateUserActiveStatusAsync(string token, UpdateUserActiveStatusDto userData)
        {
            return SendRequestAsync("User", HttpMethod.Put, token, userData);
        }
        /// <summary>
        /// Shares PUT UserAccount with UpdateUserAccountAsync; the body type is the only difference
        /// between the two requests.
        /// </summary>
        public Task UpdateAccountExpirationDate(string token, UpdateAccountExpirationDateDataDto userData)
        {
            return SendRequestAsync("UserAccount", HttpMethod.Put, token, userData);
        }

        public Task<IReadOnlyCollection<UserDto>> GetEnterpriseClientUserListAsync(string token)
        {
            return SendRequestAsync<IReadOnlyCollection<UserDto>>("EnterpriseClientUserList", HttpMethod.Post, token);
        }

        public Task<IReadOnlyCollection<ChildCompanyDto>> GetUserChildCompanyListAsync(string token, Guid userGuid)
        {
            string relativeUri = $"UserChildCompanyList/{userGuid}";
            return SendRequestAsync<IReadOnlyCollection<ChildCompanyDto>>(relativeUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// The user Guid goes in the path, and the whole child company id list is the PUT body.
        /// </summary>
        public Task UpdateUserChildCompaniesAsync(string token, Guid userGuid, List<Guid> childCompanyList)
        {
            string relativeUri = $"UserChildCompanies/{userGuid}";
            return SendRequestAsync(relativeUri, HttpMethod.Put, token, childCompanyList);
        }

        public Task<IReadOnlyCollection<UserDto>> GetIamsDeviceApproverListAsync(string token, Guid companyGuid)
        {
            string relativeUri = $"IamsDeviceApproverList/{companyGuid}";
            return SendRequestAsync<IReadOnlyCollection<UserDto>>(relativeUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// The culture code is appended as given, e.g. en-US gives UserLanguage/{userGuid}/en-US;
        /// no body is sent.
        /// </summary>
        public Task UpdateUserLanguage(string token, Guid userGuid, string languageCultureCode)
        {
            string relativeUri = $"UserLanguage/{userGuid}/{languageCultureCode}";
            return SendRequestAsync(relativeUri, HttpMethod.Put, token);
        }

        public Task ForgotUsernameAsync(ForgotUsernameDataDto forgotUsernameData)
        {
            return SendRequestAsync("ForgotUserName", HttpMethod.Post, null, forgotUsernameData);
        }

        /// <summary>
        /// The path is metrics/user, a lowercase two-segment path unlike the single-word paths
        /// elsewhere.
        /// </summary>
        public Task<UserMetricsDto> GetUserMetricsAsync(string token)
        {
            return SendRequestAsync<UserMetricsDto>("metrics/user", HttpMethod.Get, token);
        }

        public Task UpdatePasswordAsync(string token, UpdatePasswordDataDto passwordData)
        {
            return SendRequestAsync("Password", HttpMethod.Put, token, passwordData);
        }

        /// <summary>
        /// Same body as UpdatePasswordAsync but sent to a different path, PasswordWithToken.
        /// </summary>
        public Task UpdatePasswordWithTokenAsync(string token, UpdatePasswordDataDto passwordData)
        {
            return SendRequestAsync("PasswordWithToken", HttpMethod.Put, token, passwordData);
        }

        /// <summary>
        /// PUT with neither token nor body; the user name is the only input, e.g.
        /// ForgotPassword/user1.
        /// </summary>
        public Task ForgotPasswordAsync(string userName)
        {
            string relativeUri = "ForgotPassword/" + userName;
            return SendRequestAsync(relativeUri, HttpMethod.Put);
        }

        /// <summary>
        /// User name then module code form two path segments, e.g.
        /// ForgotPasswordSendLink/user1/APP, sent by POST with no token argument.
        /// </summary>
        public Task ForgotPasswordSendLinkAsync(string userName, string moduleCode)
        {
            return SendRequestAsync("ForgotPasswordSendLink/" + userName + "/" + moduleCode, HttpMethod.Post);
        }

        /// <summary>
        /// Here the token parameter is a path segment, not the token argument of SendRequestAsync,
        /// which is omitted.
        /// </summary>
        public Task ValidatePasswordLinkAsync(string userName, string token)
        {
            return SendRequestAsync("ValidatePasswordLink/" + userName + "/" + token, HttpMethod.Post);
        }

        public Task<ModuleDto> GetModuleByCode(string token, string moduleCode)
        {
            string relativeUri = "ModulesByCode/" + moduleCode;
            return SendRequestAsync<ModuleDto>(relativeUri, HttpMethod.Get, token);
        }

        public Task<IEnumerable<ModuleDto>> GetModulesForUser(string token)
        {
            string relativeUri = "ModulesForUser";
            return SendRequestAsync<IEnumerable<ModuleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<ModuleDto>> GetModulesForCompany(string token, Guid companyGuid)
        {
            string relativeUri = $"ModulesForCompany/{companyGuid}";
            return SendRequestAsync<IEnumerable<ModuleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<ModuleDto>> GetAllModules(string token)
        {
            string relativeUri = "AllModules";
            return SendRequestAsync<IEnumerable<ModuleDto>>(relativeUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// The path puts the module code before the company Guid, the reverse of the parameter
        /// order; the int result is returned unchanged.
        /// </summary>
        public Task<int> AddModuleForCompany(string token, Guid companyGuid, string moduleCode)
        {
            string relativeUri = $"ModuleCompany/{moduleCode}/{companyGuid}";
            return SendRequestAsync<int>(relativeUri, HttpMethod.Post, token);
        }

        /// <summary>
        /// Same path as AddModuleForCompany; DELETE instead of POST selects removal, and a bool
        /// comes back.
        /// </summary>
        public Task<bool> RemoveModuleFromCompany(string token, Guid companyGuid, string moduleCode)
        {
            string relativeUri = $"ModuleCompany/{moduleCode}/{companyGuid}";
            return SendRequestAsync<bool>(relativeUri, HttpMethod.Delete, token);
        }

        public Task<IEnumerable<UserRoleDto>> GetAllRoles(string token)
        {
            string relativeUri = "UserRoles";
            return SendRequestAsync<IEnumerable<UserRoleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserRoleDto>> GetRolesForUser(string token, Guid userId)
        {
            string relativeUri = $"RolesForUser/{userId}";
            return SendRequestAsync<IEnumerable<UserRoleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserRoleDto>> GetRolesForCompany(string token, Guid companyGuid)
        {
            string relativeUri = $"RolesForCompany/{companyGuid}";
            return SendRequestAsync<IEnumerable<UserRoleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<UserRoleDto>> GetRolesForModule(string token, string moduleCode)
        {
            string relativeUri = "RolesForModule/" + moduleCode;
            return SendRequestAsync<IEnumerable<UserRoleDto>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<EulasView> GetEulasToApproveForUserAsync(string token, Guid userId)
        {
            string relativeUri = $"EulasToApproveForUser/{userId}";
            return SendRequestAsync<EulasView>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// Unlike the overload above, no user id goes in the path; only the token is sent to
        /// EulasToApproveForUser.
        /// </summary>
        public Task<EulasView> GetEulasToApproveForUserAsync(string token)
        {
            string relativeUri = "EulasToApproveForUser";
            return SendRequestAsync<EulasView>(relativeUri, HttpMethod.Get, token);
        }

        public Task<EulasView> GetEulasToViewForUserAsync(string token, Guid userId)
        {
            string relativeUri = $"EulasToViewForUser/{userId}";
            return SendRequestAsync<EulasView>(relativeUri, HttpMethod.Get, token);
        }

        public Task<EulasView> GetEulasToViewAsync(string token)
        {
            string relativeUri = "EulasToView";
            return SendRequestAsync<EulasView>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// The path is built from dto before any request is made, so a null dto throws
        /// NullReferenceException from this call itself rather than through the returned task.
        /// UserId, EulaId and Version become AcceptEula/{UserId}/{EulaId}/{Version}.
        /// </summary>
        public Task<bool> AcceptEulaAsync(string token, EulaAcceptDto dto)
        {
            string relativeUri = $"AcceptEula/{dto.UserId}/{dto.EulaId}/{dto.Version}";
            return SendRequestAsync<bool>(relativeUri, HttpMethod.Post, token);
        }

        public Task<IEnumerable<EulaNotification>> GetEulaNotificationListAsync(string token)
        {
            string relativeUri = "EulaNotificationList";
            return SendRequestAsync<IEnumerable<EulaNotification>>(relativeUri, HttpMethod.Post, token);
        }

        public Task<bool> TurnOffSendEulaNotificationAsync(string token)
        {
            string relativeUri = "TurnOffSendEulaNotification";
            return SendRequestAsync<bool>(relativeUri, HttpMethod.Post, token);
        }

        public Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
        {
            return SendRequestAsync<ServiceDescriptionDto>("whoami", HttpMethod.Get, token);
        }

        /// <summary>
        /// The tick count is the last segment, e.g. 638000000000000000 gives
        /// AuthChangedList/638000000000000000; the overload below appends the module code as a
        /// further segment.
        /// </summary>
        public Task<IxveRix.Services.Sdk.DTO.DataSync.AuthChangedListDto> GetAuthChangedList(string token,
            long lastSyncDateTicks)
        {
            return SendRequestAsync<IxveRix.Services.Sdk.DTO.DataSync.AuthChangedListDto>(
                $"AuthChangedList/{lastSyncDateTicks}", HttpMethod.Get, token);
        }

        public Task<IxveRix.Services.Sdk.DTO.DataSync.AuthChangedListDto> GetAuthChangedList(string token,
            long lastSyncDateTicks, string moduleCode)
        {
            return SendRequestAsync<IxveRix.Services.Sdk.DTO.DataSync.AuthChangedListDto>(
                $"AuthChangedList/{lastSyncDateTicks}/{moduleCode}", HttpMethod.Get, token);
        }

        public Task<DomainDto> GetDomainByCompanyAsync(string token, Guid companyGuid)
        {
            var relativeUri = $"DomainByCompany/{companyGuid}";
            return SendRequestAsync<DomainDto>(relativeUri, HttpMethod.Get, token);
        }

        public Task<IEnumerable<ObfuscatedDomainDto>> GetObfuscatedDomainsAsync()
        {
            var relativeUri = "ObfuscatedDomains";
            // No token argument is passed for this lookup.
            return SendRequestAsync<IEnumerable<ObfuscatedDomainDto>>(relativeUri, HttpMethod.Get);
        }

        public Task<DeviceDto> GetDeviceAsync(string token, string deviceSerial)
        {
            string relativeUri = "Device/" + deviceSerial;
            return SendRequestAsync<DeviceDto>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// POSTs the device data to Device; GetDeviceAsync uses the same base path with GET and the
        /// serial appended.
        /// </summary>
        public Task<bool> LogDeviceAsync(string token, DeviceInputDto device)
        {
            return SendRequestAsync<bool>("Device", HttpMethod.Post, token, device);
        }

        /// <summary>
        /// productId is formatted as an integer segment, e.g. 7 gives Device/{companyGuid}/7.
        /// </summary>
        public Task<IEnumerable<DeviceDto>> GetDeviceListAsync(string token, Guid companyGuid, int productId)
        {
            string relativeUri = $"Device/{companyGuid}/{productId}";
            return SendRequestAsync<IEnumerable<DeviceDto>>(relativeUri, HttpMethod.Get, token);
        }

        /// <summary>
        /// User name and module code form two path segments, and the company Guid comes back.
        /// </summary>
        public Task<Guid> GetCompanyByUserAsync(string token, string userName, string moduleCode)
        {
            string relativeUri = "CompanyByUser/" + userName + "/" + moduleCode;
            return SendRequestAsync<Guid>(relativeUri, HttpMethod.Get, token);
        }
    }
}
