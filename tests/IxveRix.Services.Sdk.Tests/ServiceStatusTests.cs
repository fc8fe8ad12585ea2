/*
 * Uses the shared BackendFixture to check that each service client reports itself alive and
 * returns its own name from GetDescriptionAsync. A second test checks that a client aimed at a
 * port where nothing listens reports not alive with the error text instead of throwing.
 */
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Interfaces;
using IxveRix.Services.Sdk.Services;
using IxveRix.Services.Sdk.Services.Authorization;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // S1: IsAlive and whoami of every service that has them.
    public class ServiceStatusTests : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _backend;

        public ServiceStatusTests(BackendFixture backend)
        {
            _backend = backend;
        }

        [Fact]
        public async Task EveryServiceIsAliveAndDescribesItself()
        {
            string token = await _backend.TokenAsync();
            // Each name serves as both the path segment passed to Url and the name the service's
            // description must return.
            var services = new (string Name, IAlive Service)[]
            {
                ("authorization", new AuthorizationService(_backend.Url("authorization"))),
                ("company", new CompanyService(_backend.Url("company"))),
                ("worker", new WorkerService(_backend.Url("worker"))),
                ("product", new ProductService(_backend.Url("product"))),
                ("equipment", new EquipmentService(_backend.Url("equipment"))),
                ("device", new DeviceService(_backend.Url("device")))
            };

            foreach (var (name, service) in services)
            {
                Assert.True((await service.IsAlive()).IsAlive, name);
                // The cast requires every listed client to also implement ISelfDescribedService;
                // otherwise an InvalidCastException fails the test.
                Assert.Equal(name, (await ((ISelfDescribedService)service).GetDescriptionAsync(token)).Name);
            }
        }

        [Fact]
        public async Task IsAliveWhereNothingListensAnswersFalseWithTheError()
        {
            // Nothing is expected to listen on loopback port 9, so the connection is refused.
            var status = await new CompanyService("http://127.0.0.1:9/company/").IsAlive();

            Assert.False(status.IsAlive);
            // The error text must contain the exception type name, which shows IsAlive catches the
            // failure and reports it in the status.
            Assert.Contains("HttpRequestException", status.Error);
        }
    }
}
