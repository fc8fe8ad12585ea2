/*
 * Exercises the EARfit and Helix clients end to end. Each test takes a token from the shared
 * BackendFixture, calls the service methods, and checks results through the clients' own reads or
 * by querying the fixture's store directly. Both clients are built per test-class instance from
 * fixture URLs. Each test uses fresh Guids for workers, companies and divisions, so filtered reads
 * are aimed at that test's own rows. The Helix test reads a global archived count before writing,
 * so its check rests on the difference.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.DTO.Helix;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Services;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // F1-F4 and H1-H2: EarfitService and HelixService against the back-end stand-in.
    public class EarfitHelixTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// Shared fixture that supplies tokens, per-service URLs and direct access to the back
        /// end's store for assertions.
        /// </summary>
        private readonly BackendFixture _backend;
        private readonly EarfitService _earfit;
        private readonly HelixService _helix;

        public EarfitHelixTests(BackendFixture backend)
        {
            _backend = backend;
            // Each client gets the fixture URL for its own service name.
            _earfit = new EarfitService(backend.Url("earfit"));
            _helix = new HelixService(backend.Url("helix"));
        }

        [Fact]
        public async Task F1_WorkerAndOperator()
        {
            string token = await _backend.TokenAsync();
            var worker = new WorkerInfoDto { WorkerGuid = Guid.NewGuid(), Name = "Ann" };

            // Updating the same WorkerGuid twice must not add a second row. The store check at the
            // end expects exactly one employee row, carrying the later name.
            Assert.Equal("Ann", (await _earfit.UpdateWorkerInEARfitService(token, worker)).Name);
            worker.Name = "Anna";
            Assert.Equal("Anna", (await _earfit.UpdateWorkerInEARfitService(token, worker)).Name);
            Assert.Equal("op", (await _earfit.UpdateUserInEARfitService(token, new UserDto { Id = Guid.NewGuid(), Username = "op" })).Username);
            // Reads the store's earfitEmployees rows by the WorkerGuid string. Assert.Single fails
            // if the two updates left two rows.
            Assert.Equal("Anna", (string)Assert.Single(_backend.Backend.Store.Where("earfitEmployees", "WorkerGuid", worker.WorkerGuid.ToString()))["Name"]);
        }

        [Fact]
        public async Task F2_FitTests()
        {
            string token = await _backend.TokenAsync();
            var worker = Guid.NewGuid();
            var test = new FitTestResultDto { Id = Guid.NewGuid(), Exposure = 85.5 };

            // Two updates with the same test Id must leave a single fit test whose Exposure is the
            // second value, 90 rather than 85.5.
            await _earfit.UpdateFitTestAsync(token, worker, test);
            test.Exposure = 90;
            await _earfit.UpdateFitTestAsync(token, worker, test);

            Assert.Equal(90, (await _earfit.GetWorkerFitTestAsync(token, worker, test.Id)).Exposure);
            Assert.Equal(test.Id, Assert.Single(await _earfit.GetWorkerFitTestListAsync(token, worker)).Id);
            // Reading the same test Id under a different worker must fail with NotFound, so
            // lookups are keyed by worker as well as Id.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _earfit.GetWorkerFitTestAsync(token, Guid.NewGuid(), test.Id));
        }

        [Fact]
        public async Task F3_CustomFitTests()
        {
            string token = await _backend.TokenAsync();
            var worker = Guid.NewGuid();
            var model = Guid.NewGuid();

            Guid id = await _earfit.CreateCustomFitTestAsync(token, worker, new CustomFitTestResultDto { ProductModelGuid = model, ProductName = "Plug" });
            Guid other = await _earfit.CreateCustomFitTestAsync(token, worker, new CustomFitTestResultDto { ProductModelGuid = Guid.NewGuid() });
            // Renaming a product model is expected to rewrite ProductName on custom fit tests with
            // a matching ProductModelGuid. So id becomes Plug 2, while other, on a different
            // model, is untouched.
            await _earfit.UpdateCustomFitTestsProductsInfo(token, new ProductModelCastDto { ProductModelGuid = model, Name = "Plug 2" });
            Assert.Equal("Plug 2", (await _earfit.GetWorkerCustomFitTestAsync(token, worker, id)).ProductName);
            await _earfit.UpdateCustomFitTestAsync(token, worker, new CustomFitTestResultDto { Id = other, ProductName = "Muff" });
            // The list is expected in creation order: id first, then other, whose name the update
            // above set to Muff.
            Assert.Equal(new[] { "Plug 2", "Muff" }, (await _earfit.GetWorkerCustomFitTestListAsync(token, worker)).Select(x => x.ProductName));

            await _earfit.DeleteCustomFitTestAsync(token, worker, id);
            Assert.Equal(other, Assert.Single(await _earfit.GetWorkerCustomFitTestListAsync(token, worker)).Id);
            // Deleting an already deleted test must raise NotFound rather than succeed.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _earfit.DeleteCustomFitTestAsync(token, worker, id));
        }

        [Fact]
        public async Task F4_FitTestSummaries()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            // The worker is registered with the company first, because the summaries are looked up
            // by company.
            var worker = new WorkerInfoDto { WorkerGuid = Guid.NewGuid(), CompanyGuid = company };
            await _earfit.UpdateWorkerInEARfitService(token, worker);
            await _earfit.UpdateFitTestAsync(token, worker.WorkerGuid, new FitTestResultDto { Id = Guid.NewGuid() });
            await _earfit.UpdateFitTestAsync(token, worker.WorkerGuid, new FitTestResultDto { Id = Guid.NewGuid() });
            // A fit test for a worker never registered with the company. It must not appear in the
            // company summary, which should hold one worker with a count of 2.
            await _earfit.UpdateFitTestAsync(token, Guid.NewGuid(), new FitTestResultDto { Id = Guid.NewGuid() });
            // One custom fit test, so the custom summary below reports a count of 1, separate from
            // the 2 ordinary tests.
            await _earfit.CreateCustomFitTestAsync(token, worker.WorkerGuid, new CustomFitTestResultDto());

            var summary = Assert.Single(await _earfit.GetFitTestsWorkerInfoForCompanyAsync(token, company));
            Assert.Equal((worker.WorkerGuid, 2), (summary.WorkerGuid, summary.FitTestCount));
            Assert.Equal(1, Assert.Single(await _earfit.GetCustomFitTestsWorkerInfoForCompanyAsync(token, company)).FitTestCount);
        }

        [Fact]
        public async Task H1_H2_HelixWorkersAndCounts()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            var division = Guid.NewGuid();
            // The archived count is not filtered by company, so it is read before any writes and
            // compared as a difference.
            int archivedBefore = await _helix.GetArchivedWorkersCountAsync(token);

            Guid id = await _helix.CreateWorkerAsync(token, new WorkerInfoDto { CompanyGuid = company, DivisionGuid = division, IsInProgram = true });
            await _helix.CreateWorkers(token, new[]
            {
                new WorkerInfoDto { WorkerGuid = Guid.NewGuid(), CompanyGuid = company, IsArchived = true },
                new WorkerInfoDto { WorkerGuid = Guid.NewGuid(), CompanyGuid = company, DivisionGuid = division }
            });
            // This update replaces the first worker's flags: IsArchived becomes true, and
            // IsInProgram, left at its default false, takes the worker out of the program.
            await _helix.UpdateWorkersFromEARfit(token, new[] { new WorkerInfoDto { WorkerGuid = id, CompanyGuid = company, DivisionGuid = division, IsArchived = true } });

            HelixWorkerCountDto counts = await _helix.GetWorkerCountSummaryByCompanyIdAsync(token, company);
            // Trace for the company: three workers (the first one plus two from the batch), two
            // archived (the batch's archived worker and the updated first one), and none in
            // program after the update above.
            Assert.Equal((3, 2, 0), (counts.TotalCount, counts.ArchivedCount, counts.InProgramCount));
            Assert.Equal(archivedBefore + 2, await _helix.GetArchivedWorkersCountAsync(token));
            // Two workers sit in the division, the first one and the second batch worker, but
            // neither is in program at this point.
            Assert.Equal(0, await _helix.GetInProgramWorkersCountByDivisionIdAsync(token, division));
            // Setting IsInProgram true again, with IsArchived back at its default false, brings
            // the division's in-program count to 1.
            await _helix.UpdateWorkersFromEARfit(token, new[] { new WorkerInfoDto { WorkerGuid = id, CompanyGuid = company, DivisionGuid = division, IsInProgram = true } });
            Assert.Equal(1, await _helix.GetInProgramWorkersCountByDivisionIdAsync(token, division));
        }
    }
}
