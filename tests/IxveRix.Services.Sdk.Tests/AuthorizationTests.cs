/*
 * Runs the SDK's authorization service against the in-memory back end, one xUnit fact per area of
 * that service. All facts in the class share one BackendFixture instance and so one store. Facts
 * that need a user of their own add one with a fresh random name through AddUserAsync, so they
 * don't clash on names. Some results are checked through the service, and others by reading the
 * back end's Store directly, as for mails and stored users. Expected failures are checked by the
 * SDK exception type that the test expects each call to raise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Services.Authorization;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // A1-A13: AuthorizationService against the back-end stand-in.
    public class AuthorizationTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// The fixture user's company, as A11 finds it by that user's name, and the company
        /// AddUserAsync adds users under; the facts about its name, domain, roles and modules rely
        /// on data the back end already holds for it.
        /// </summary>
        private static readonly Guid CompanyGuid = Guid.Parse("c0000000-0000-4000-8000-000000000001");
        private readonly BackendFixture _backend;
        private readonly AuthorizationService _service;

        public AuthorizationTests(BackendFixture backend)
        {
            _backend = backend;
            _service = new AuthorizationService(backend.Url("authorization"));
        }

        /// <summary>
        /// Adds a user with the given password under CompanyGuid and returns the admin token it
        /// used, the new id and the name. The name carries a Guid in N form (32 hex digits, no
        /// dashes), so no other fact on the shared back end uses the same name. Callers that need
        /// the new user's own token log in with the password.
        /// </summary>
        private async Task<(string Token, Guid UserId, string UserName)> AddUserAsync(string password = "Start-1")
        {
            string token = await _backend.TokenAsync();
            string userName = $"user{Guid.NewGuid():N}@acme.example";
            Guid userId = await _service.AddUserAsync(token, new AddUserDto { Username = userName, Password = password, CompanyGuid = CompanyGuid });
            return (token, userId, userName);
        }

        [Fact]
        public async Task A1_SignInAndOut()
        {
            // The last assertion expects logout to end the session, so the same token must then be
            // turned away as unauthorized.
            UserDto user = await _backend.SignInAsync();

            Assert.Equal(BackendFixture.UserName, (await _service.GetCurrentUserAsync(user.Token)).Username);
            Assert.Equal(BackendFixture.UserName, await _service.TokenIsValidAsync(user.Token));
            await _service.LogoutAsync(user.Token);
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() => _service.GetCurrentUserAsync(user.Token));
        }

        [Fact]
        public async Task A1_WrongPasswordIsUnauthorized()
        {
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() =>
                _service.LoginAsync(new LoginDataDto { Username = BackendFixture.UserName, Password = "wrong" }));
        }

        [Fact]
        public async Task A2_Tokens()
        {
            // Here token is the fixture admin's token. The access code from it is exchanged once
            // for a working token, and the second exchange of the same code must fail, so a code
            // counts for one exchange only.
            string token = await _backend.TokenAsync();
            string code = await _service.GetAccessCode(token);
            string codeToken = await _service.GetTokenByAccessCode(code);
            Assert.Equal(BackendFixture.UserName, (await _service.GetCurrentUserAsync(codeToken)).Username);
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() => _service.GetTokenByAccessCode(code));

            // The system-user token is asked for with the fixture user's credentials, so it must
            // validate to that user name.
            string systemToken = await _service.GetSystemUserToken(new SystemUserRequestDto { Username = BackendFixture.UserName, Password = BackendFixture.Password });
            Assert.Equal(BackendFixture.UserName, await _service.TokenIsValidAsync(systemToken));

            // The admin gives the new user a random child company, and the user logs in to get a
            // token for that child. No user was ever added under that fresh Guid, so the child's
            // active user list must be empty. A company outside the user's children must give not
            // found.
            var (_, userId, userName) = await AddUserAsync();
            var child = Guid.NewGuid();
            await _service.UpdateUserChildCompaniesAsync(token, userId, new List<Guid> { child });
            string userToken = (await _service.LoginAsync(new LoginDataDto { Username = userName, Password = "Start-1" })).Token;
            string childToken = await _service.GetChildCompanyToken(userToken, child);
            Assert.Empty(await _service.GetActiveCompanyUsers(childToken));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetChildCompanyToken(userToken, Guid.NewGuid()));
        }

        [Fact]
        public async Task A3_DeviceSignIn()
        {
            // The test expects the device token to be tied to serial SN-1: validating with that
            // serial answers the user name, and validating with SN-2 must fail as unauthorized.
            UserDto device = await _service.DeviceLoginAsync(new DeviceLoginRequestDto
            {
                DeviceSerial = "SN-1", Username = BackendFixture.UserName, Password = BackendFixture.Password
            });

            Assert.Equal(BackendFixture.UserName, await _service.ValidateDeviceTokenAsync(device.Token,
                new ValidateDeviceTokenRequestDto { DeviceSerial = "SN-1", DeviceToken = device.Token }));
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() => _service.ValidateDeviceTokenAsync(device.Token,
                new ValidateDeviceTokenRequestDto { DeviceSerial = "SN-2", DeviceToken = device.Token }));
        }

        [Fact]
        public async Task A4_UserLookUps()
        {
            // Every look-up must find the user added here. The company-wide lists use Contains
            // rather than Single because other facts add users to the same company.
            var (token, userId, userName) = await AddUserAsync();

            Assert.Equal(userId, (await _service.GetUserAsync(token, userName)).Id);
            Assert.Equal(userName, (await _service.GetUserByIdAsync(token, userId)).Username);
            Assert.Contains(await _service.GetActiveCompanyUsers(token), x => x.Id == userId);
            Assert.Contains(await _service.GetCompanyUsers(token, CompanyGuid), x => x.Id == userId);
            Assert.Contains(await _service.GetAllCompanyUsers(token), x => x.Id == userId);
            Assert.Contains(await _service.GetAllUsersByCompanyId(token, CompanyGuid), x => x.Id == userId);
            // Only the fixture user is expected to hold this role, so the list must be exactly its
            // name. Added users have no roles unless A9 gives one a different role.
            Assert.Equal(new[] { BackendFixture.UserName }, (await _service.GetUsersByRolesAsync(token, new List<string> { "3MAdmin" })).Select(x => x.Username));
            Assert.Contains(await _service.GetEnterpriseClientUserListAsync(token), x => x.Id == userId);
            Assert.Equal(new[] { BackendFixture.UserName }, (await _service.GetIamsDeviceApproverListAsync(token, CompanyGuid)).Select(x => x.Username));
            // A null role list must be refused as a bad request, and an id no user has must give
            // not found.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => _service.GetUsersByRolesAsync(token, null));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetUserByIdAsync(token, Guid.NewGuid()));
        }

        [Fact]
        public async Task A5_UserManagement()
        {
            // A second add that reuses userName must fail as a conflict, so user names are unique.
            var (token, userId, userName) = await AddUserAsync();
            Guid deprecatedId = await _service.AddUserDeprecatedAsync(token, new AddUserDto { Username = "old" + userName, CompanyGuid = CompanyGuid });
            await Assert.ThrowsAsync<ConflictCommunicationException>(() => _service.AddUserAsync(token, new AddUserDto { Username = userName }));

            // The deprecated user is renamed through UpdateUserAsync and the first user through
            // UpdateUserAccountAsync; both changes are checked afterwards.
            await _service.UpdateUserAsync(token, new UpdateUserDto { UserGuid = deprecatedId, Username = "renamed" + userName });
            await _service.UpdateUserAccountAsync(token, new UpdateUserDto { UserGuid = userId, Username = "account" + userName });
            await _service.UpdateAccountExpirationDate(token, new UpdateAccountExpirationDateDataDto { UserGuid = userId, AccountExpirationDate = new DateTime(2030, 1, 1) });
            await _service.UpdateUserLanguage(token, userId, "de-DE");
            Assert.True(await _service.ClearUserLockout(token, userId));
            await _service.UpdateUserActiveStatusAsync(token, new UpdateUserActiveStatusDto { UserGuid = userId, ActiveStatus = IxveRixCodes.UserActiveStatus.InActive });

            Assert.Equal("renamed" + userName, (await _service.GetUserByIdAsync(token, deprecatedId)).Username);
            // This reads straight from the back end's store. The back end reads bodies without
            // date parsing, so the expiry field holds the text the SDK sent rather than a parsed
            // date.
            var stored = _backend.Backend.Store.Find("users", "Id", userId.ToString());
            Assert.Equal(("account" + userName, "de-DE", "2030-01-01T00:00:00"), ((string)stored["Username"], (string)stored["LanguageCultureCode"], (string)stored["AccountExpirationDate"]));
            // After its status was set to inactive, the user must drop out of the active list but
            // stay in the list of all company users.
            Assert.DoesNotContain(await _service.GetActiveCompanyUsers(token), x => x.Id == userId);
            Assert.Contains(await _service.GetAllCompanyUsers(token), x => x.Id == userId);
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateUserAsync(token, new UpdateUserDto { UserGuid = Guid.NewGuid() }));
        }

        [Fact]
        public async Task A6_ChildCompanies()
        {
            var (token, userId, _) = await AddUserAsync();

            // The company's own Guid is the user's only child company, so the child list must hold
            // one entry, carrying the company's stored name.
            await _service.UpdateUserChildCompaniesAsync(token, userId, new List<Guid> { CompanyGuid });

            var child = Assert.Single(await _service.GetUserChildCompanyListAsync(token, userId));
            Assert.Equal((CompanyGuid, "Torrador"), (child.CompanyGuid, child.Name));
        }

        [Fact]
        public async Task A7_PasswordsAndUserNames()
        {
            var (token, _, userName) = await AddUserAsync();
            // The password change needs the new user's own token from this login, while token
            // stays the admin's.
            string userToken = (await _service.LoginAsync(new LoginDataDto { Username = userName, Password = "Start-1" })).Token;

            await _service.UpdatePasswordAsync(userToken, new UpdatePasswordDataDto { Username = userName, Password = "Start-1", NewPassword = "Next-2" });
            // Start-1 is no longer the current password after the change to Next-2 above. The call
            // must be refused as a bad request.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() =>
                _service.UpdatePasswordAsync(userToken, new UpdatePasswordDataDto { Username = userName, Password = "Start-1", NewPassword = "x" }));

            await _service.ForgotPasswordAsync(userName);
            await _service.ForgotPasswordSendLinkAsync(userName, "EARFIT");
            // Takes the body of the newest mail to this user as the reset token. The store appends
            // entries in order and Where keeps that order, so Last gives the mail added most
            // recently.
            string resetToken = (string)_backend.Backend.Store.Where("mails", "To", userName).Last()["Body"];
            await _service.ValidatePasswordLinkAsync(userName, resetToken);
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => _service.ValidatePasswordLinkAsync(userName, "other"));
            // The admin's session token is not a reset token and must be refused. The reset token
            // works once, and its second use below must fail as unauthorized.
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() =>
                _service.UpdatePasswordWithTokenAsync(token, new UpdatePasswordDataDto { Username = userName, NewPassword = "Last-3" }));
            await _service.UpdatePasswordWithTokenAsync(resetToken, new UpdatePasswordDataDto { Username = userName, NewPassword = "Last-3" });
            Assert.NotNull(await _service.LoginAsync(new LoginDataDto { Username = userName, Password = "Last-3" }));
            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() =>
                _service.UpdatePasswordWithTokenAsync(resetToken, new UpdatePasswordDataDto { Username = userName, NewPassword = "Again-4" }));

            await _service.ForgotUsernameAsync(new ForgotUsernameDataDto { Email = userName });
            // Counts every mail stored for this name. The three reset and reminder calls above are
            // expected to leave exactly three.
            Assert.Equal(3, _backend.Backend.Store.Where("mails", "To", userName).Count());
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.ForgotPasswordAsync("nobody"));
        }

        [Fact]
        public async Task A8_Modules()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();

            // These rely on modules the back end already holds: three in all, of which the fixture
            // user has two. Assert.Equal on the codes is order-sensitive.
            Assert.Equal("Helix", (await _service.GetModuleByCode(token, "HELIX")).Name);
            Assert.Equal(new[] { "EARFIT", "FUSION" }, (await _service.GetModulesForUser(token)).Select(x => x.Code));
            Assert.Equal(3, (await _service.GetAllModules(token)).Count());
            // A fresh company Guid starts with no modules. After the add, the company must have
            // only the added module, and after the remove it must have none. A second remove of
            // the same module must give not found.
            Assert.True(await _service.AddModuleForCompany(token, company, "HELIX") > 0);
            Assert.Equal("HELIX", Assert.Single(await _service.GetModulesForCompany(token, company)).Code);
            Assert.True(await _service.RemoveModuleFromCompany(token, company, "HELIX"));
            Assert.Empty(await _service.GetModulesForCompany(token, company));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.RemoveModuleFromCompany(token, company, "HELIX"));
        }

        [Fact]
        public async Task A9_Roles()
        {
            // The fixture user's two roles are compared in order. The new user starts with none.
            // Setting one role through UpdateUserAccountAsync must make this user that role's only
            // holder.
            var (token, userId, _) = await AddUserAsync();
            Guid adminId = (await _backend.SignInAsync()).Id;

            Assert.Equal(3, (await _service.GetAllRoles(token)).Count());
            Assert.Equal(new[] { "ClientSystemAdmin", "3MAdmin" }, (await _service.GetRolesForUser(token, adminId)).Select(x => x.Code));
            Assert.Empty(await _service.GetRolesForUser(token, userId));
            await _service.UpdateUserAccountAsync(token, new UpdateUserDto { UserGuid = userId, Roles = new List<string> { "HelixUser" } });
            Assert.Equal("HelixUser", Assert.Single(await _service.GetRolesForUser(token, userId)).Code);
            Assert.Equal(userId, Assert.Single(await _service.GetUsersByRolesAsync(token, new List<string> { "HelixUser" })).Id);
            // Unknown user ids give not found. The company's roles must match the admin's two, in
            // the same order.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetRolesForUser(token, Guid.NewGuid()));
            Assert.Equal(new[] { "ClientSystemAdmin", "3MAdmin" }, (await _service.GetRolesForCompany(token, CompanyGuid)).Select(x => x.Code));
            Assert.Equal("HelixUser", Assert.Single(await _service.GetRolesForModule(token, "HELIX")).Code);
        }

        [Fact]
        public async Task A10_Eulas()
        {
            // After the user accepts EULA 1 at version 2.0, EULA 2 must be the only one left to
            // approve and EULA 1 the only one to view. Each list is read both with the admin token
            // plus the user id and with the user's own token, and the two must agree.
            var (token, userId, userName) = await AddUserAsync();
            string userToken = (await _service.LoginAsync(new LoginDataDto { Username = userName, Password = "Start-1" })).Token;

            Assert.True(await _service.AcceptEulaAsync(token, new EulaAcceptDto { UserId = userId, EulaId = 1, Version = "2.0" }));

            Assert.Equal(2, Assert.Single((await _service.GetEulasToApproveForUserAsync(token, userId)).Eulas).EulaId);
            Assert.Equal(2, Assert.Single((await _service.GetEulasToApproveForUserAsync(userToken)).Eulas).EulaId);
            Assert.Equal(1, Assert.Single((await _service.GetEulasToViewForUserAsync(token, userId)).Eulas).EulaId);
            Assert.Equal(1, Assert.Single((await _service.GetEulasToViewAsync(userToken)).Eulas).EulaId);
            Assert.Equal(2, Assert.Single(await _service.GetEulaNotificationListAsync(userToken)).EulaId);
            // Turning notifications off must empty the list, which held EULA 2 just before.
            Assert.True(await _service.TurnOffSendEulaNotificationAsync(userToken));
            Assert.Empty(await _service.GetEulaNotificationListAsync(userToken));
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() =>
                _service.AcceptEulaAsync(token, new EulaAcceptDto { UserId = userId, EulaId = 2, Version = "0.1" }));
        }

        [Fact]
        public async Task A11_Domains()
        {
            // Adding a user whose name ends in the domain intranet, under a random company, brings
            // that domain in. The masked list must then hold both it and the known company's
            // domain. By the expected values, masking keeps the first letter and stars the rest of
            // the first label: torrador (8 letters) becomes t plus 7 stars, with .example kept,
            // and intranet becomes i plus 7 stars.
            string token = await _backend.TokenAsync();
            await _service.AddUserAsync(token, new AddUserDto { Username = "sol@intranet", CompanyGuid = Guid.NewGuid() });

            Assert.Equal("torrador.example", (await _service.GetDomainByCompanyAsync(token, CompanyGuid)).Domain);
            Assert.Contains(await _service.GetObfuscatedDomainsAsync(), x => x.Domain == "t*******.example");
            Assert.Contains(await _service.GetObfuscatedDomainsAsync(), x => x.Domain == "i*******");
            // The fixture user's company must be found for one module code, while the lookup with
            // the other code must give not found.
            Assert.Equal(CompanyGuid, await _service.GetCompanyByUserAsync(token, BackendFixture.UserName, "EARFIT"));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetCompanyByUserAsync(token, BackendFixture.UserName, "HELIX"));
        }

        [Fact]
        public async Task A12_Devices()
        {
            // Two devices go under a fresh company: D-1 with product 7 and a Uuid, and D-2 with
            // product 8 and no Uuid. The list filtered by company and product 8 must hold only
            // D-2, and a serial never logged must give not found.
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();

            Assert.True(await _service.LogDeviceAsync(token, new DeviceInputDto { DeviceSerial = "D-1", Uuid = "u-1", CompanyGuid = company, ProductId = 7 }));
            Assert.True(await _service.LogDeviceAsync(token, new DeviceInputDto { DeviceSerial = "D-2", CompanyGuid = company, ProductId = 8 }));

            Assert.Equal(7, (await _service.GetDeviceAsync(token, "D-1")).ProductId);
            Assert.Equal("D-2", Assert.Single(await _service.GetDeviceListAsync(token, company, 8)).DeviceSerial);
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetDeviceAsync(token, "D-3"));
        }

        [Fact]
        public async Task A13_MetricsAndSync()
        {
            // The ticks are taken before the user is added, so its creation falls after them and
            // must appear as a Create in CompanyGuid.
            long since = DateTime.UtcNow.Ticks;
            var (token, userId, _) = await AddUserAsync();

            UserMetricsDto metrics = await _service.GetUserMetricsAsync(token);
            // The user count must equal the live users in the store; Store.All skips entries
            // marked as deleted.
            Assert.Equal(_backend.Backend.Store.All("users").Count(), metrics.UserCount);
            var changed = Assert.Single((await _service.GetAuthChangedList(token, since)).Users, x => x.UserGuid == userId);
            Assert.Equal(("Create", CompanyGuid), (changed.Type, changed.CompanyGuid));
            // Filtered by module, the new user must appear for one module code, while no user at
            // all is expected for the other. Negative ticks must be refused as a bad request.
            Assert.Contains((await _service.GetAuthChangedList(token, since, "EARFIT")).Users, x => x.UserGuid == userId);
            Assert.Empty((await _service.GetAuthChangedList(token, since, "HELIX")).Users);
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => _service.GetAuthChangedList(token, -1));
        }
    }
}
