/*
 * Runs WorkerService end to end against the HTTP back end held by BackendFixture. Each test gets a
 * token and creates its own workers, companies and types with fresh GUIDs, so the data it checks
 * is its own. The tests cover worker CRUD, two kinds of search, list deletion, employment
 * statuses, function types and functions, connected workers, custody and change sync. They also
 * check that 404 and 400 responses surface as typed exceptions. W8 reads the fixture's store
 * directly, because its update calls return only a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Services;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // W1-W9: WorkerService against the back-end stand-in.
    public class WorkerTests : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _backend;
        private readonly WorkerService _service;

        public WorkerTests(BackendFixture backend)
        {
            _backend = backend;
            _service = new WorkerService(backend.Url("worker"));
        }

        /// <summary>
        /// The company defaults to a new GUID, and the identifier doubles as the name.
        /// </summary>
        private Task<Guid> CreateAsync(string token, string identifier, Guid? company = null) =>
            _service.CreateWorkerAsync(token, new WorkerDto { CompanyGuid = company ?? Guid.NewGuid(), Identifier = identifier, Name = identifier });

        [Fact]
        public async Task W1_Workers()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid id = await CreateAsync(token, "E1", company);
            // This worker starts in the signed-in user's company. After the patch below moves it
            // into company, GetWorkerListAsync must no longer return it.
            Guid other = await CreateAsync(token, "E2", (await _backend.SignInAsync()).CompanyGuid);

            await _service.UpdateWorkerAsync(token, new WorkerDto { WorkerGuid = id, CompanyGuid = company, Identifier = "E1", Name = "Ann" });
            await _service.PatchWorkerListAsync(token, new[] { new WorkerDto { WorkerGuid = other, CompanyGuid = company, Identifier = "E2", Name = "Bob" } });

            Assert.Equal("Ann", (await _service.GetWorkerAsync(token, id)).Name);
            // The list by company must return the two workers in creation order, Ann then Bob.
            Assert.Equal(new[] { "Ann", "Bob" }, (await _service.GetWorkerListByCompanyAsync(token, company)).Select(x => x.Name));
            Assert.Equal(2, (await _service.GetWorkerListForCompanyAsync(token, company)).Count);
            Assert.DoesNotContain(await _service.GetWorkerListAsync(token), x => x.WorkerGuid == other);
            await _service.DeleteWorkerAsync(token, id);
            // A GET for a deleted worker must surface the 404 as NotFoundCommunicationException.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetWorkerAsync(token, id));
        }

        [Fact]
        public async Task W2_SearchMergesIdsAndEmployeeIds()
        {
            string token = await _backend.TokenAsync();
            // A fresh GUID as the identifier keeps workers made by other tests from matching the
            // search.
            string shared = Guid.NewGuid().ToString("N");
            Guid first = await CreateAsync(token, shared);
            Guid second = await CreateAsync(token, shared);
            Guid third = await CreateAsync(token, "X" + shared);

            // first is found by id, and "X" + shared finds third. The empty string must add
            // nothing, so the result is first then third.
            var found = await _service.SearchWorkerListAsync(token, new[] { first }, new[] { shared, "X" + shared, "" });

            // The employee id of a worker found by id is not searched again: the other worker sharing it is left out.
            Assert.Equal(new[] { first, third }, found.Select(x => x.WorkerGuid.Value));
            // The OR condition matches first and second by identifier, and the AND condition drops
            // first by GUID, leaving only second.
            var byCriteria = await _service.SearchWorkerListAsync(token, new WorkerSearchCriteriaDto
            {
                OrConditions = new[] { new WorkerSearchConditionDto { FieldName = "Identifier", OperatorCode = "EQUALTO", Values = new[] { shared } } },
                AndConditions = new[] { new WorkerSearchConditionDto { FieldName = "WorkerGuid", OperatorCode = "NOTEQUALTO", Values = new[] { first.ToString() } } }
            });
            Assert.Equal(second, Assert.Single(byCriteria).WorkerGuid);
            // The LIKE operator must be rejected with a 400, surfaced as
            // BadRequestCommunicationException.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => _service.SearchWorkerListAsync(token, new WorkerSearchCriteriaDto
            {
                Conditions = new[] { new WorkerSearchConditionDto { FieldName = "Identifier", OperatorCode = "LIKE", Values = new[] { shared } } }
            }));
        }

        [Fact]
        public async Task W3_DeleteWorkerList()
        {
            string token = await _backend.TokenAsync();
            var ids = new[] { await CreateAsync(token, "D1"), await CreateAsync(token, "D2") };

            await _service.DeleteWorkerListAsync(token, ids);

            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetWorkerAsync(token, ids[0]));
            // Deleting one already-deleted id gives a plain NotFound. Deleting two gives an
            // AggregateException with two inner exceptions, so a list delete collects each failure
            // rather than stopping at the first.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.DeleteWorkerListAsync(token, new[] { ids[1] }));
            var both = await Assert.ThrowsAsync<AggregateException>(() => _service.DeleteWorkerListAsync(token, ids));
            Assert.Equal(2, both.InnerExceptions.Count);
        }

        [Fact]
        public async Task W4_EmploymentStatuses()
        {
            // The codes must come back in this order.
            Assert.Equal(new[] { "ACTIVE", "LEAVE" }, (await _service.GetEmploymentStatusListAsync(await _backend.TokenAsync())).Select(x => x.Code));
        }

        [Fact]
        public async Task W5_WorkerFunctions()
        {
            string token = await _backend.TokenAsync();
            Guid type = await _service.CreateWorkerFunctionTypeAsync(token, new WorkerFunctionTypeDto { Name = "Welder" });
            Guid worker = await CreateAsync(token, "F1"), other = await CreateAsync(token, "F2");

            // Functions are identified by an int id, not a GUID like workers and types.
            int id = await _service.AddWorkerFunctionAsync(token, new WorkerFunctionDto { WorkerGuid = worker, WorkerFunctionTypeGuid = type });
            Assert.Equal(worker, Assert.Single(await _service.GetWorkerFunctionsForTypeAsync(token, type)).WorkerGuid);
            Assert.True(await _service.DeleteWorkerFunctionAsync(token, id));
            // The update sets the whole worker list for the type, so afterwards the type holds
            // worker and other, in that order.
            Assert.True(await _service.UpdateWorkerFunctionsForTypeAsync(token, new WorkerFunctionUpdateDto { WorkerFunctionTypeGuid = type, WorkerGuids = new[] { worker, other } }));

            Assert.Equal(new[] { worker, other }, (await _service.GetWorkerFunctionsForTypeAsync(token, type)).Select(x => x.WorkerGuid));
            // The function removed earlier stays deleted after the bulk update, so deleting it
            // again is not found.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.DeleteWorkerFunctionAsync(token, id));
        }

        [Fact]
        public async Task W6_WorkerFunctionTypes()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid id = await _service.CreateWorkerFunctionTypeAsync(token, new WorkerFunctionTypeDto { CompanyGuid = company, Name = "Driver" });

            Assert.Contains(await _service.GetWorkerFunctionTypeListAsync(token), x => x.WorkerFunctionTypeGuid == id);
            Assert.True(await _service.UpdateWorkerFunctionTypeAsync(token, new WorkerFunctionTypeDto { WorkerFunctionTypeGuid = id, CompanyGuid = company, Name = "Pilot" }));
            Assert.Equal("Pilot", (await _service.GetWorkerFunctionTypeAsync(token, id)).Name);
            // The company is fresh, so filtering by it must return only this type.
            Assert.Equal(id, Assert.Single(await _service.GetWorkerFunctionTypeListAsync(token, company)).WorkerFunctionTypeGuid);
            Assert.True(await _service.DeleteWorkerFunctionTypeAsync(token, id));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetWorkerFunctionTypeAsync(token, id));
        }

        [Fact]
        public async Task W7_ConnectedWorkers()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid worker = await CreateAsync(token, "C1", company);

            Assert.True(await _service.UpdateWorkerConnectionAsync(token, worker, new FusionConnectDataDto { Rfid = "RF-7" }));

            // The fresh company makes this the only connected worker, and it must carry the RFID
            // just sent.
            var connected = Assert.Single(await _service.GetConnectedWorkerListForCompanyAsync(token, company));
            Assert.Equal((worker, "RF-7"), (connected.WorkerGuid, connected.Rfid));
            // Lookup by worker GUID and lookup by ConnectedWorkerId must resolve to the same
            // record.
            Assert.Equal(connected.ConnectedWorkerId, (await _service.GetConnectedWorkerAsync(token, worker)).ConnectedWorkerId);
            Assert.Equal(worker, (await _service.GetConnectedWorkerByIdAsync(token, connected.ConnectedWorkerId)).WorkerGuid);
            // Connecting an unknown worker must fail with not found, not create a record.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateWorkerConnectionAsync(token, Guid.NewGuid(), new FusionConnectDataDto()));
        }

        [Fact]
        public async Task W8_Custody()
        {
            string token = await _backend.TokenAsync();
            Guid worker = await CreateAsync(token, "K1"), other = await CreateAsync(token, "K2");
            Guid drill = Guid.NewGuid(), saw = Guid.NewGuid();

            // Worker takes custody of both tools, then the list update hands saw to other.
            Assert.True(await _service.UpdateWorkerEquipmentInCustodyAsync(token, worker, new[] { new CustodyEquipmentDto { EquipmentGuid = drill }, new CustodyEquipmentDto { EquipmentGuid = saw } }));
            Assert.True(await _service.UpdateEquipmentCustodyListAsync(token, new List<WorkerEquipmentCustodyDto> { new WorkerEquipmentCustodyDto { WorkerGuid = other, EquipmentGuid = saw } }));

            var store = _backend.Backend.Store;
            // Worker must keep only drill, so saw moved to other rather than being held by both.
            Assert.Equal(new[] { drill.ToString() }, store.Where("custody", "WorkerGuid", worker.ToString()).Select(x => (string)x["EquipmentGuid"]));
            Assert.Equal(other.ToString(), (string)store.Find("custody", "EquipmentGuid", saw.ToString())["WorkerGuid"]);
        }

        [Fact]
        public async Task W9_Sync()
        {
            string token = await _backend.TokenAsync();
            // The start of the change window, in UTC ticks, taken before anything is created so
            // all three changes fall after it.
            long since = DateTime.UtcNow.Ticks;
            var company = Guid.NewGuid();
            Guid worker = await CreateAsync(token, "S1", company);
            Guid type = await _service.CreateWorkerFunctionTypeAsync(token, new WorkerFunctionTypeDto { CompanyGuid = company });
            await _service.AddWorkerFunctionAsync(token, new WorkerFunctionDto { WorkerGuid = worker, WorkerFunctionTypeGuid = type });

            var changed = await _service.GetWorkerChangedList(token, since);

            // Single requires exactly one worker change since the start: a Create carrying the
            // worker's GUID and company.
            Assert.Equal(("Create", worker, company), (changed.Workers.Single().Type, changed.Workers.Single().WorkerGuid, changed.Workers.Single().CompanyGuid));
            Assert.Equal((worker, type), (changed.WorkerFunctions.Single().WorkerGuid, changed.WorkerFunctions.Single().WorkerFunctionTypeGuid));
            Assert.Equal(type, changed.WorkerFunctionTypes.Single().WorkerFunctionTypeGuid);
        }
    }
}
