/*
 * Hosts a BackendStub web app on a loopback port picked when it starts, keeps its base address in
 * Root, and signs in with fixed credentials so tests can get a token. Root stays null until
 * InitializeAsync has started the app, so Url and the sign-in helpers only work after that.
 */
using System.Linq;
using System.Threading.Tasks;
using IxveRix.Backend.Stub;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.Services.Authorization;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // Starts the back-end stand-in in-process on a free loopback port.
    public sealed class BackendFixture : IAsyncLifetime
    {
        public const string UserName = "admin@torrador.example";
        public const string Password = "Welcome-1";

        private WebApplication _app;

        public BackendStub Backend { get; } = new BackendStub();

        public string Root { get; private set; }

        public string Url(string prefix) => Root + prefix + "/";

        public async Task<UserDto> SignInAsync() =>
            await new AuthorizationService(Url("authorization")).LoginAsync(new LoginDataDto { Username = UserName, Password = Password });

        public async Task<string> TokenAsync() => (await SignInAsync()).Token;

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS choose any free port, so the real address has to be read back
            // from Urls once the app has started.
            _app = BackendStub.Create(new[] { "--urls", "http://127.0.0.1:0" }, Backend);
            await _app.StartAsync();
            Root = _app.Urls.First() + "/";
        }

        public Task DisposeAsync() => _app.StopAsync();
    }
}
