/*
 * Exercises EquipmentService and several smaller clients (authorization, device, app, diagnostic,
 * dosimeter and company) against the fixture's back end. Each test gets a token from the shared
 * fixture, builds any extra client from a fixture URL, and checks results through the clients'
 * reads or by querying the fixture's store. Equipment is created through one helper that fills in
 * company, product model and name. Most tests use a fresh company Guid so that company-filtered
 * reads see the equipment they just created. Failure cases are checked by the typed
 * CommunicationException the client raises, mostly NotFound and BadRequest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Services;
using IxveRix.Services.Sdk.Services.Authorization;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // E1-E6, D1, R1, M1 and X1: EquipmentService and the small services against the back-end stand-in.
    public class EquipmentTests : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _backend;
        private readonly EquipmentService _service;

        public EquipmentTests(BackendFixture backend)
        {
            _backend = backend;
            _service = new EquipmentService(backend.Url("equipment"));
        }

        /// <summary>
        /// Creates equipment named Unit for a company and returns the Guid the service assigns.
        /// When no model is given, a new random ProductModelGuid is used, so only tests that pass a
        /// model can later query by it.
        /// </summary>
        private Task<Guid> CreateAsync(string token, Guid company, Guid? model = null) =>
            _service.CreateEquipmentAsync(token, new EquipmentDto { CompanyGuid = company, ProductModelGuid = model ?? Guid.NewGuid(), Name = "Unit" });

        [Fact]
        public async Task E1_Equipment()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            var model = Guid.NewGuid();
            Guid id = await CreateAsync(token, company, model);
            // Equipment owned by the signed-in user's company, set against id, which belongs to a
            // random company.
            Guid mine = await CreateAsync(token, (await _backend.SignInAsync()).CompanyGuid);

            Assert.True(await _service.UpdateEquipmentAsync(token, new EquipmentDto { EquipmentGuid = id, CompanyGuid = company, ProductModelGuid = model, Name = "Drill" }));
            Assert.Equal("Drill", (await _service.GetEquipmentAsync(token, id)).Name);
            // The plain list is expected to hold the caller's company equipment: mine is in it and
            // id is not, while the full list includes id.
            Assert.Contains(await _service.GetEquipmentListAsync(token), x => x.EquipmentGuid == mine);
            Assert.DoesNotContain(await _service.GetEquipmentListAsync(token), x => x.EquipmentGuid == id);
            Assert.Contains(await _service.GetEquipmentListFullAsync(token), x => x.EquipmentGuid == id);
            // Filtering the full list by the fresh company yields exactly the one item created for
            // it.
            Assert.Equal(id, Assert.Single(await _service.GetEquipmentListFullAsync(token, company)).EquipmentGuid);
            Assert.Contains(await _service.GetEquipmentListScantAsync(token), x => x.EquipmentGuid == id && x.Name == "Drill");
            // The batch update renames the item to Saw. The lookup by model then finds it because
            // model was passed to CreateAsync.
            Assert.True(await _service.UpdateEquipmentListAsync(token, new[] { new EquipmentDto { EquipmentGuid = id, CompanyGuid = company, ProductModelGuid = model, Name = "Saw" } }));
            Assert.Equal("Saw", Assert.Single(await _service.GetEquipmentForModelAsync(token, model)).Name);
            Assert.True(await _service.DeleteEquipmentAsync(token, id));
            // After delete the item must be gone, so reading it raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetEquipmentAsync(token, id));
        }

        [Fact]
        public async Task E2_EquipmentStatus()
        {
            string token = await _backend.TokenAsync();
            Guid id = await CreateAsync(token, Guid.NewGuid());

            // The service's status list is expected to be exactly these two codes, in this order.
            Assert.Equal(new[] { "INSERVICE", "RETIRED" }, (await _service.GetEquipmentStatusListAsync(token)).Select(x => x.Code));
            Assert.True(await _service.UpdateEquipmentStatusAsync(token, new EquipmentStatusUpdateDto { EquipmentGuid = id, EquipmentStatusCode = "RETIRED" }));
            // An update that sends only the Guid and Name must not reset the status: the store row
            // checked next still says RETIRED.
            Assert.True(await _service.UpdateEquipmentAsync(token, new EquipmentDto { EquipmentGuid = id, Name = "Pump" }));
            Assert.Equal("RETIRED", (string)_backend.Backend.Store.Find("equipment", "EquipmentGuid", id.ToString())["EquipmentStatusCode"]);
            // A code outside the status list is reported as NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() =>
                _service.UpdateEquipmentStatusAsync(token, new EquipmentStatusUpdateDto { EquipmentGuid = id, EquipmentStatusCode = "LOST" }));
        }

        [Fact]
        public async Task E3_EquipmentTags()
        {
            string token = await _backend.TokenAsync();
            Guid equipment = await CreateAsync(token, Guid.NewGuid());
            string tagId = Guid.NewGuid().ToString("N");
            // TagId is a fresh 32-digit hex string, so searches by it match this tag.
            Guid tag = await _service.CreateEquipmentTagAsync(token, new EquipmentTagDto { EquipmentGuid = equipment, TagId = tagId });

            Assert.Contains(await _service.GetEquipmentTagListAsync(token), x => x.ProductTagGuid == tag);
            Assert.Equal(tag, Assert.Single(await _service.GetEquipmentTagListAsync(token, equipment)).ProductTagGuid);
            Assert.True(await _service.UpdateEquipmentTagAsync(token, new EquipmentTagDto { ProductTagGuid = tag, EquipmentGuid = equipment, TagId = "N" + tagId }));
            Assert.Equal("N" + tagId, (await _service.GetEquipmentTagAsync(token, tag)).TagId);
            // Claim search matches on TagId, so after the update it finds the tag by its new
            // value.
            Assert.Equal(tag, Assert.Single(await _service.SearchClaimTagAsync(token, "N" + tagId)).ProductTagGuid);
            Assert.True(await _service.DeleteEquipmentTagAsync(token, tag));
            // Once deleted, the tag no longer turns up in a claim search.
            Assert.Empty(await _service.SearchClaimTagAsync(token, "N" + tagId));
        }

        [Fact]
        public async Task E4_ConnectedEquipment()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            var worker = Guid.NewGuid();
            // spare is never given a connection, so it stays out of the connected lists and
            // reading it as connected fails.
            Guid hub = await CreateAsync(token, company), tool = await CreateAsync(token, company), spare = await CreateAsync(token, company);

            Assert.True(await _service.UpdateEquipmentConnectionAsync(token, hub, new FusionConnectDataDto { Rfid = "H-1", IsHub = true }));
            Assert.True(await _service.UpdateEquipmentConnectionAsync(token, tool, new FusionConnectDataDto { Rfid = "T-1" }));
            // Custody is set two ways, singly for tool and through the list call for hub, and both
            // must show up for the worker below.
            Assert.True(await _service.UpdateEquipmentCustodyAsync(token, tool, new CustodyWorkerDto { WorkerGuid = worker }));
            Assert.True(await _service.UpdateEquipmentCustodyListAsync(token, new List<EquipmentCustodyDto> { new EquipmentCustodyDto { EquipmentGuid = hub, WorkerGuid = worker } }));

            // Connected equipment comes back in creation order, hub then tool, with spare left
            // out.
            Assert.Equal(new[] { hub, tool }, (await _service.GetConnectedEquipmentListForCompanyAsync(token, company)).Select(x => x.EquipmentGuid));
            Assert.Contains(await _service.GetConnectedHubListAsync(token), x => x.EquipmentGuid == hub);
            // Only connections flagged IsHub appear in the hub list.
            Assert.DoesNotContain(await _service.GetConnectedHubListAsync(token), x => x.EquipmentGuid == tool);
            Assert.Equal(new[] { hub, tool }, (await _service.GetConnectedEquipmentListForCustodyWorkerAsync(token, worker)).Select(x => x.EquipmentGuid));
            Assert.Equal(worker, (await _service.GetConnectedEquipmentAsync(token, tool)).CustodyWorkerGuid);
            // Rfid lookup takes the company as well as the tag value.
            Assert.Equal(tool, (await _service.GetConnectedEquipmentByRfidAsync(token, "T-1", company)).EquipmentGuid);
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetConnectedEquipmentAsync(token, spare));
            // Connecting equipment that does not exist raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateEquipmentConnectionAsync(token, Guid.NewGuid(), new FusionConnectDataDto()));
        }

        [Fact]
        public async Task E5_ConnectedFilters()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid filter = await CreateAsync(token, company);

            // Only a filter connection is set, and the reads below find the item through the
            // filter calls.
            Assert.True(await _service.UpdateFilterConnectionAsync(token, filter, new FilterUsageDto { Rfid = "F-1", Usage = 12.5 }));

            Assert.Contains(await _service.GetConnectedFilterListAsync(token), x => x.EquipmentGuid == filter);
            Assert.Equal(12.5, (await _service.GetConnectedFilterAsync(token, filter)).Usage);
            Assert.Equal(filter, (await _service.GetConnectedFilterByRfidAsync(token, "F-1", company)).EquipmentGuid);
            // The same Rfid under another company finds nothing, so the lookup is keyed by company
            // too.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetConnectedFilterByRfidAsync(token, "F-1", Guid.NewGuid()));
        }

        [Fact]
        public async Task E6_Sync()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            // The cutoff is taken in ticks before anything is written, so both the create and the
            // tag fall after it.
            long since = DateTime.UtcNow.Ticks;
            Guid equipment = await CreateAsync(token, company);
            Guid tag = await _service.CreateEquipmentTagAsync(token, new EquipmentTagDto { EquipmentGuid = equipment, TagId = "S" });

            var changed = await _service.GetEquipmentChangedList(token, since);

            // Single requires exactly one product change after the cutoff. That change must be
            // recorded as Create, with the new equipment and its company.
            Assert.Equal(("Create", equipment, company), (changed.Products.Single().Type, changed.Products.Single().ProductGuid, changed.Products.Single().CompanyGuid));
            Assert.Equal(tag, changed.ProductTags.Single().ProductTagGuid);
        }

        [Fact]
        public async Task D1_ManagedDevices()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            var authorization = new AuthorizationService(_backend.Url("authorization"));
            var devices = new DeviceService(_backend.Url("device"));
            // Devices are registered through the authorization client and read back through the
            // device client. The two entries differ in Uuid and module code.
            await authorization.LogDeviceAsync(token, new DeviceInputDto { DeviceSerial = "M-1", Uuid = "uuid-1", CompanyGuid = company, ModuleCode = "EARFIT" });
            await authorization.LogDeviceAsync(token, new DeviceInputDto { DeviceSerial = "M-2", Uuid = "uuid-2", CompanyGuid = company, ModuleCode = "HELIX" });

            Assert.Equal(company, (await devices.GetDeviceAsync(token, "uuid-1")).CompanyGuid);
            // Listing by company and module code HELIX returns only the second device.
            Assert.Equal("uuid-2", Assert.Single(await devices.GetDeviceListAsync(token, company, "HELIX")).Uuid);
            // An unregistered Uuid raises NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => devices.GetDeviceAsync(token, "uuid-3"));
        }

        [Fact]
        public async Task R1_ApplicationRegistry()
        {
            string token = await _backend.TokenAsync();
            var apps = new AppService(_backend.Url("app"));

            Assert.True(await apps.RegisterAsync(token, new RegisterAppDto { ApplicationName = "Fitter" }));
            // Registering the same application name a second time returns false instead of
            // throwing.
            Assert.False(await apps.RegisterAsync(token, new RegisterAppDto { ApplicationName = "Fitter" }));
        }

        [Fact]
        public async Task M1_EMail()
        {
            string token = await _backend.TokenAsync();
            var diagnostic = new DiagnosticService(_backend.Url("diagnostic"));

            // The sent mail is checked by reading the store's mails rows for its recipient.
            await diagnostic.SendEMailAsync(token, new EMailDto { To = "ops@torrador.example", Subject = "Report", Body = "All well" });

            Assert.Equal("Report", (string)Assert.Single(_backend.Backend.Store.Where("mails", "To", "ops@torrador.example"))["Subject"]);
            // A mail without a recipient is rejected with BadRequest.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => diagnostic.SendEMailAsync(token, new EMailDto { Subject = "Nobody" }));
        }

        [Fact]
        public async Task X1_DosimetryImport()
        {
            string token = await _backend.TokenAsync();
            var dosimeter = new DosimeterService(_backend.Url("dosimeter"));
            // The company logo upload serves here only to place a text file on the fixture. Its
            // returned file name is then fetched through the fixture's files path.
            string fileName = await new CompanyService(_backend.Url("company"))
                .UpdateLogo(token, Guid.Parse("c0000000-0000-4000-8000-000000000001"), "levels.csv", new MemoryStream(Encoding.UTF8.GetBytes("85.1\n90.4\n\n88.0\n")));

            DosimetryResultDto result = await dosimeter.ImportMeasurementResultAsync(token, _backend.Root + "files/" + fileName);

            Assert.Equal((fileName, 3), (result.FileName, result.MeasurementCount));
            // A URL the upload did not produce makes the import fail with BadRequest.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => dosimeter.ImportMeasurementResultAsync(token, "http://127.0.0.1:9/levels.csv"));
        }
    }
}
