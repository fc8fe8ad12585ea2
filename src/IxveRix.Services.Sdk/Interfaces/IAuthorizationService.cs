using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.DTO.DataSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Interface defining the contract for the Backend Authorization service
    /// </summary>
    public interface IAuthorizationService : IAlive, ISelfDescribedService
    {
        /// <summary>
        /// Starts a new user login session with the supplied credentials.
        /// </summary>
        Task<UserDto> LoginAsync(LoginDataDto loginData);

        /// <summary>
        /// This functionality allow to user to logout , when token expires
        /// End user session and log him out   
        /// </summary>
        Task LogoutAsync(string token);


        /// <summary>
        /// Gets the token by access code.
        /// </summary>
        /// <returns>The token by access code.</returns>
        /// <param name="accessCode">Access code.</param>
        Task<string> GetTokenByAccessCode(string accessCode);


        /// <summary>
        /// Gets the system user token.
        /// </summary>
        /// <returns>The system user token.</returns>
        Task<string> GetSystemUserToken(SystemUserRequestDto requestData);

        /// <summary>
        /// Gets the token for a child company.
        /// Only the IAM Super Admin will be able to do this.
        /// </summary>
        /// <returns>The token for a child company.</returns>
        Task<string> GetChildCompanyToken(string token, Guid childCompanyId);

        /// <summary>
        /// Starts a new user login session with the supplied credentials.
        /// </summary>
        Task<UserDto> DeviceLoginAsync(DeviceLoginRequestDto deviceData);

        /// <summary>
        /// Validates the device token.
        /// </summary>
        /// <returns>The device token.</returns>
        /// <param name="token">Token.</param>
        Task<string> ValidateDeviceTokenAsync(string token, ValidateDeviceTokenRequestDto validateDeviceData);

        /// <summary>
        /// Despite the name, the result is a string rather than a bool.
        /// </summary>
        Task<string> TokenIsValidAsync(string token);

        /// <summary>
        /// Returns a Task even though the name has no Async suffix, so it must be awaited.
        /// </summary>
        Task<bool> ClearUserLockout(string token, Guid userId);

        /// <summary>
        /// Counterpart of GetTokenByAccessCode, which takes an access code and returns a token.
        /// </summary>
        Task<string> GetAccessCode(string token);

        /// <summary>
        /// The user is identified by the token alone, unlike GetUserAsync, which takes a user name.
        /// </summary>
        Task<UserDto> GetCurrentUserAsync(string token);

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="userName">User name.</param>
        Task<UserDto> GetUserAsync(string token, string userName);

        /// <summary>
        /// Gets the user by identifier.
        /// </summary>
        /// <returns>The user by identifier.</returns>
        /// <param name="userId">User identifier.</param>
        Task<UserDto> GetUserByIdAsync(string token, Guid userId);

        /// <summary>
        /// Gets all active users.
        /// </summary>
        /// <returns>The company users.</returns>
        Task<IEnumerable<UserDto>> GetActiveCompanyUsers(string token);

        /// <summary>
        /// Gets all active users of a company if the user has privileges for that.
        /// Otherwise, it will fallback to only return users of the logged company.
        /// </summary>
        Task<IEnumerable<UserDto>> GetCompanyUsers(string token, Guid companyGuid);

        /// <summary>
        /// Gets all company users.
        /// </summary>
        /// <returns>The company users.</returns>
        Task<IEnumerable<UserDto>> GetAllCompanyUsers(string token);

        /// <summary>
        /// Gets all users by company identifier.
        /// </summary>
        /// <returns>The users by company identifier.</returns>
        /// <param name="companyId">Company identifier.</param>
        Task<IEnumerable<UserDto>> GetAllUsersByCompanyId(string token, Guid companyId);

        /// <summary>
        /// Returns a list of all the users that belong to the roles provided.
        /// Search all the users in the system, no matter the company they belong to.
        /// </summary>
        /// <returns>The users by roles async.</returns>
        /// <param name="rolesList">Roles list.</param>
        Task<IReadOnlyCollection<UserDto>> GetUsersByRolesAsync(string token, List<string> rolesList);

        /// <summary>
        /// New user principal in system.
        /// There are two alternatives here:
        /// a) Create a new company together with a related user account (user is the company admin).
        /// This scenario is called "new company registration", is available in the User Self-Registration application (login url).
        /// b) Create a new user account under an existing company.
        /// </summary>
        Task<Guid> AddUserAsync(string token, AddUserDto userData);

        /// <summary>
        /// New user principal in system.
        /// </summary>
        Task<Guid> AddUserDeprecatedAsync(string token, AddUserDto userData);

        /// <summary>
        /// Updates the user.
        /// </summary>
        Task UpdateUserAsync(string token, UpdateUserDto userData);

        /// <summary>
        /// Updates the user data and user roles in one operation.
        /// </summary>
        Task UpdateUserAccountAsync(string token, UpdateUserDto userData);

        /// <summary>
        /// Updates the user.
        /// </summary>
        Task UpdateUserActiveStatusAsync(string token, UpdateUserActiveStatusDto userData);

        /// <summary>
        /// Updates the user.
        /// </summary>
        Task UpdateAccountExpirationDate(string token, UpdateAccountExpirationDateDataDto userData);

        /// <summary>
        /// Get list of all enterprise user account, only valid for IxveRix Super Admin.
        /// </summary>
        Task<IReadOnlyCollection<UserDto>> GetEnterpriseClientUserListAsync(string token);

        /// <summary>
        /// Get list of company child controlled by an enterprise user account,
        /// only enterprise users and its allowed companies can see these info.
        /// </summary>
        Task<IReadOnlyCollection<ChildCompanyDto>> GetUserChildCompanyListAsync(string token, Guid userGuid);

        /// <summary>
        /// Update list of company child controlled by an enterprise user account,
        /// only enterprise users and its allowed companies can see these info.
        /// </summary>
        Task UpdateUserChildCompaniesAsync(string token, Guid userGuid, List<Guid> childCompanyList);

        /// <summary>
        /// Retrieves a list of the Admins/Users in a company that came from IAMS when behind_TLL_use flag is true
        /// </summary>
        Task<IReadOnlyCollection<UserDto>> GetIamsDeviceApproverListAsync(string token, Guid companyGuid);

        /// <summary>
        /// Updates the user language.
        /// </summary>
        Task UpdateUserLanguage(string token, Guid userGuid, string languageCultureCode);

        /// <summary>
        /// Send the user account name to the email in parameter
        /// </summary>
        /// <returns>The user name by mail async.</returns>
        /// <param name="forgotUsernameData">Forgot Username Data</param>
        Task ForgotUsernameAsync(ForgotUsernameDataDto forgotUsernameData);

        /// <summary>
        /// Returns usage metrics for the authenticated user.
        /// </summary>
        Task<UserMetricsDto> GetUserMetricsAsync(string token);

        /// <summary>
        /// Updates the user password for the authenticated user.
        /// </summary>
        Task UpdatePasswordAsync(string token, UpdatePasswordDataDto passwordData);

        /// <summary>
        /// Updates the user password for a user using a valid password recovery token.
        /// </summary>
        Task UpdatePasswordWithTokenAsync(string token, UpdatePasswordDataDto passwordData);

        /// <summary>
        /// Requests a password reset for the specified user account.
        /// It send a link to the user account mail to finish the process.
        /// </summary>
        Task ForgotPasswordAsync(string userName);

        /// <summary>
        /// Requests a password reset for the specified user account.
        /// It send a link to the user account mail to finish the process.
        /// </summary>
        Task ForgotPasswordSendLinkAsync(string userName, string moduleCode);

        /// <summary>
        /// Validates a password recover link for the specified user account.
        /// </summary>
        Task ValidatePasswordLinkAsync(string userName, string token);

        /// <summary>
        /// Query the module accessed using its code.
        /// </summary>
        Task<ModuleDto> GetModuleByCode(string token, string moduleCode);

        /// <summary>
        /// Get the module list for the logged user.
        /// </summary>
        Task<IEnumerable<ModuleDto>> GetModulesForUser(string token);

        /// <summary>
        /// Get the module list for a company.
        /// </summary>
        Task<IEnumerable<ModuleDto>> GetModulesForCompany(string token, Guid companyGuid);

        /// <summary>
        /// Get the module list.
        /// </summary>
        Task<IEnumerable<ModuleDto>> GetAllModules(string token);

        /// <summary>
        /// Add module to the company.
        /// If company is null, the module will be added to the logged user company.
        /// Only allowed to user that have all modules permission. 
        /// </summary>
        Task<int> AddModuleForCompany(string token, Guid companyGuid, string moduleCode);

        /// <summary>
        /// Turn off the access flag to a module.
        /// </summary>
        Task<bool> RemoveModuleFromCompany(string token, Guid companyGuid, string moduleCode);

        /// <summary>
        /// Get the role list.
        /// </summary>
        Task<IEnumerable<UserRoleDto>> GetAllRoles(string token);

        /// <summary>
        /// Get the role list for an user account.
        /// </summary>
        Task<IEnumerable<UserRoleDto>> GetRolesForUser(string token , Guid userId);

        /// <summary>
        /// Get the role list for a company
        /// </summary>
        /// <returns>The roles for company.</returns>
        /// <param name="token">Token string.</param>
        /// <param name="companyGuid">Company unique identifier.</param>
        Task<IEnumerable<UserRoleDto>> GetRolesForCompany(string token, Guid companyGuid);

        /// <summary>
        /// Get the role list for a module.
        /// </summary>
        /// <returns>The roles for module.</returns>
        /// <param name="token">Token string.</param>
        /// <param name="moduleCode">Module code.</param>
        Task<IEnumerable<UserRoleDto>> GetRolesForModule(string token, string moduleCode);

        /// <summary>
        /// Retrieves eulas information dto for the specified user. Only eulas to approve.
        /// </summary>
        Task<EulasView> GetEulasToApproveForUserAsync(string token, Guid userId);

        /// <summary>
        /// Retrieves eulas information dto for the user logged. Only eulas to approve.
        /// </summary>
        Task<EulasView> GetEulasToApproveForUserAsync(string token);

        /// <summary>
        /// Retrieves eulas information dto for the specified user. Only eulas to view.
        /// </summary>
        Task<EulasView> GetEulasToViewForUserAsync(string token, Guid userId);

        /// <summary>
        /// Retrieves eulas information dto for the user logged. Only eulas to view.
        /// </summary>
        Task<EulasView> GetEulasToViewAsync(string token);

        /// <summary>
        /// Mark the eula like accepted and save the user info.
        /// </summary>
        Task<bool> AcceptEulaAsync(string token, EulaAcceptDto dto);

        /// <summary>
        /// Returns bare EulaNotification items, not the EulasView wrapper that the GetEulasTo...
        /// calls return.
        /// </summary>
        Task<IEnumerable<EulaNotification>> GetEulaNotificationListAsync(string token);

        /// <summary>
        /// Allows a user to update the table if wants to see the notification or not.
        /// </summary>
        Task<bool> TurnOffSendEulaNotificationAsync(string token);

        /// <summary>
        /// Gets the authentication changes after last sync date ticks.
        /// If moduleCode parameter is specified, will be filtered by module code
        /// </summary>
        /// <returns>The authentication changed list.</returns>
        /// <param name="token">Token.</param>
        /// <param name="lastSyncDateTicks">Last sync date ticks.</param>
        Task<AuthChangedListDto> GetAuthChangedList(string token, long lastSyncDateTicks);

        /// <summary>
        /// Gets the authentication changes after last sync date ticks.
        /// If moduleCode parameter is specified, will be filtered by module code
        /// </summary>
        /// <returns>The authentication changed list.</returns>
        /// <param name="token">Token.</param>
        /// <param name="lastSyncDateTicks">Last sync date ticks.</param>
        /// <param name="moduleCode">Module code.</param>
        Task<AuthChangedListDto> GetAuthChangedList(string token, long lastSyncDateTicks, string moduleCode);

        /// <summary>
        /// Retrieves information for a company domain.
        /// </summary>
        Task<DomainDto> GetDomainByCompanyAsync(string token, Guid companyGuid);

        /// <summary>
        /// Retrieves a simple list of obfuscated domains for client SDK/App.
        /// </summary>
        Task<IEnumerable<ObfuscatedDomainDto>> GetObfuscatedDomainsAsync();

        /// <summary>
        /// Retrieve the new device approval required information
        /// </summary>
        Task<DeviceDto> GetDeviceAsync(string token, string deviceSerial);

        /// <summary>
        /// Creates or update the device usage information. New devices are marked as potentially 
        /// invalid waiting for approval, etc.
        /// </summary>
        Task<bool> LogDeviceAsync(string token, DeviceInputDto device);

        /// <summary>
        /// Retrieves a simple list of devices verified or not verified for a company.
        /// </summary>
        Task<IEnumerable<DeviceDto>> GetDeviceListAsync(string token, Guid companyGuid, int productId);

        /// <summary>
        /// Retrieves company guid by user name and module code.
        /// </summary>
        Task<Guid> GetCompanyByUserAsync(string token, string userName, string moduleCode);
    }
}
