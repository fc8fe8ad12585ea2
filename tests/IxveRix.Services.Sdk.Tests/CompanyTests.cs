/*
 * Runs CompanyService end to end against the BackendStub in BackendFixture, with one test for each
 * group of endpoints: companies and logos, reference lists, org units, areas, locations, their
 * types, the site hierarchy, beacons, tags, configuration, statuses and change tracking. Each test
 * signs in for a token, creates its own records under fresh guids, and then checks filters,
 * updates, deletes and the NotFound or BadRequest exceptions. The store is shared across the
 * class, so most checks on unfiltered lists use Contains or Intersect. Exact counts are mostly
 * checked on lists filtered by a guid created in the same test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.Exceptions;
using IxveRix.Services.Sdk.Extensions;
using IxveRix.Services.Sdk.Services;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // C1-C16: CompanyService against the back-end stand-in.
    public class CompanyTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// Guid of a company the back end already holds; C1 reads its name back without creating
        /// it, and other tests hang children, logos, areas and configuration off it.
        /// </summary>
        private static readonly Guid Torrador = Guid.Parse("c0000000-0000-4000-8000-000000000001");
        private readonly BackendFixture _backend;
        private readonly CompanyService _service;

        public CompanyTests(BackendFixture backend)
        {
            _backend = backend;
            // Url adds the prefix and a trailing slash to Root, so every call goes under Root +
            // "company/".
            _service = new CompanyService(backend.Url("company"));
        }

        [Fact]
        public async Task C1_Companies()
        {
            string token = await _backend.TokenAsync();
            // Only this test creates a company under the Torrador guid, which is why the
            // child-company list below holds exactly one entry.
            Guid child = await _service.CreateCompanyAsync(token, new CompanyDto { Name = "Acme", ParentCompanyGuid = Torrador });
            CompanyDto created = await _service.GetCompanyAsync(token, child);

            Assert.Equal("Torrador", (await _service.GetTorradorCompanyAsync(token)).Name);
            Assert.Equal(child, Assert.Single(await _service.GetChildCompaniesAsync(token, Torrador)).Id);
            // The DTO that was fetched is edited and sent back whole, so the update keeps every
            // other field as stored.
            created.Name = "Acme Ltd";
            Assert.True(await _service.UpdateCompanyAsync(token, created));
            Assert.Equal("Acme Ltd", (await _service.GetCompanyAsync(token, child)).Name);
            // Even with new companies in the store, only the Torrador company is expected under
            // the EARFIT module code.
            Assert.Equal(new[] { "Torrador" }, (await _service.GetCompanyListByModuleCodeAsync(token, "EARFIT")).Select(x => x.Name));
            // Deactivation is keyed by CompanyId, not the Guid Id used elsewhere. A later update
            // must still succeed, and the company leaves the default list but stays in the
            // all-companies list.
            Assert.True(await _service.DeactivateCompanyAsync(token, created.CompanyId));
            Assert.True(await _service.UpdateCompanyAsync(token, created));
            Assert.DoesNotContain(await _service.GetCompanyListAsync(token), x => x.Id == child);
            Assert.Contains(await _service.GetCompanyListAllAsync(token), x => x.Id == child);
            // A guid that is not in the store is expected to raise NotFoundCommunicationException
            // instead of returning null.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetCompanyAsync(token, Guid.NewGuid()));
        }

        [Fact]
        public async Task C2_CompanyLogo()
        {
            string token = await _backend.TokenAsync();
            // The bytes are plain ASCII text, which is enough because the test only checks that
            // they come back unchanged.
            byte[] image = Encoding.ASCII.GetBytes("PNG image");
            Guid other = await _service.CreateCompanyAsync(token, new CompanyDto { Name = "Brand" });

            // UpdateLogo returns the stored file name, and GetLogo later needs that name to fetch
            // the content.
            string fileName = await _service.UpdateLogo(token, Torrador, "logo.png", new MemoryStream(image));
            // The second company's logo goes up under the same file name, so a later step can show
            // that deleting its logo leaves Torrador's file readable.
            await _service.UpdateLogo(token, other, "logo.png", new MemoryStream(Encoding.ASCII.GetBytes("other")));
            var (content, contentType) = await _service.GetLogo(token, fileName);

            Assert.Equal(image, content);
            Assert.Equal("image/png", contentType);
            // A listener from RetryTests, started with status 204, covers the empty-body case:
            // GetLogo is expected to return an empty array and a null content type instead of
            // throwing.
            var (noContent, noContentType) = await new CompanyService(new WebApiClient(RetryTests.StartListener(204).Url)).GetLogo(token, fileName);
            Assert.Empty(noContent);
            Assert.Null(noContentType);
            // The artifact storage address is expected to point back into the same back end root.
            Assert.StartsWith(_backend.Root, await _service.GetArtifactStorageAccessAsync(token));
            Assert.True(await _service.UpdateCompanyAsync(token, new CompanyDto { Id = other, Name = "Brand Ltd" }));
            Assert.True(await _service.DeleteLogoAsync(token, other));
            // After the other company's logo is deleted, Torrador's file is still served by the
            // same name, so a delete touches only the company it was called for.
            Assert.Equal(image, (await _service.GetLogo(token, fileName)).Item1);
            // Once Torrador's logo is gone, its file name no longer resolves, and a second delete
            // is NotFound too.
            Assert.True(await _service.DeleteLogoAsync(token, Torrador));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetLogo(token, fileName));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.DeleteLogoAsync(token, Torrador));
            // Files are counted before an upload for an unknown company, so the matching count
            // after the failed call shows that no file was kept.
            int files = _backend.Backend.Store.All("files").Count();
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateLogo(token, Guid.NewGuid(), "logo.png", new MemoryStream(image)));
            Assert.Equal(files, _backend.Backend.Store.All("files").Count());
        }

        [Fact]
        public async Task C3_ReferenceLists()
        {
            string token = await _backend.TokenAsync();

            // These counts rest on fixed reference data in the back end: two countries, and the US
            // states returned in MN, TX order.
            Assert.Equal(2, (await _service.GetCountryListAsync(token)).Count);
            Assert.Equal(new[] { "MN", "TX" }, (await _service.GetCountryStateListAsync(token, "US")).Select(x => x.StateCode));
            Assert.Contains(await _service.GetTimeZones(token), x => x.TimeZoneId == "UTC");
        }

        [Fact]
        public async Task C4_OrgUnits()
        {
            string token = await _backend.TokenAsync();
            // A fresh guid that was never created as a company still works as a scope key, so
            // lists filtered by it hold only this test's records.
            var company = Guid.NewGuid();
            Guid first = await _service.CreateOrgUnitForCompanyAsync(token, company, new OrgUnitDto { Name = "Plant" });
            Guid second = await _service.CreateOrgUnitAsync(token, new OrgUnitDto { CompanyGuid = company, Name = "Office" });
            Guid other = await _service.CreateOrgUnitAsync(token, new OrgUnitDto { CompanyGuid = Torrador, Name = "Head office" });

            // Both list calls are expected to return the units in creation order, because the
            // arrays are compared element by element.
            Assert.Equal(new[] { first, second }, (await _service.GetOrgUnitListAsync(token, company)).Select(x => x.OrgUnitGuid));
            Assert.Equal(new[] { first, second }, (await _service.GetOrgUnitListForCompanyAsync(token, company)).Select(x => x.OrgUnitGuid));
            // The hierarchy list includes the unit under Torrador but leaves out the ones under
            // the fresh company guid.
            Assert.Contains(await _service.GetOrgUnitHierarchyListAsync(token), x => x.OrgUnitGuid == other);
            Assert.DoesNotContain(await _service.GetOrgUnitHierarchyListAsync(token), x => x.OrgUnitGuid == first);
            // In this case the top org unit is the first one created for the company.
            Assert.Equal(first, (await _service.GetTopOrgUnitAsync(token, company)).OrgUnitGuid);
            Assert.True(await _service.UpdateOrgUnitAsync(token, new OrgUnitDto { OrgUnitGuid = second, CompanyGuid = company, Name = "Lab" }));
            Assert.Equal("Lab", (await _service.GetOrgUnitAsync(token, second)).Name);
            // After deletion, a lookup by the same guid is NotFound rather than an empty DTO.
            Assert.True(await _service.DeleteOrgUnitAsync(token, second));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetOrgUnitAsync(token, second));
        }

        [Fact]
        public async Task C5_OrgUnitTypes()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid id = await _service.CreateOrgUnitTypeAsync(token, new OrgUnitTypeDto { CompanyGuid = company, Name = "Division" });

            // The unfiltered type list is global, so it is only checked for containment; the
            // overload filtered by company must return exactly this type.
            Assert.Contains(await _service.GetOrgUnitTypeListAsync(token), x => x.OrgUnitTypeGuid == id);
            Assert.Equal(id, Assert.Single(await _service.GetOrgUnitTypeListAsync(token, company)).OrgUnitTypeGuid);
            Assert.True(await _service.UpdateOrgUnitTypeAsync(token, new OrgUnitTypeDto { OrgUnitTypeGuid = id, CompanyGuid = company, Name = "Unit" }));
            Assert.Equal("Unit", (await _service.GetOrgUnitTypeAsync(token, id)).Name);
            Assert.True(await _service.DeleteOrgUnitTypeAsync(token, id));
            // The second delete of the same type is expected to report NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.DeleteOrgUnitTypeAsync(token, id));
        }

        [Fact]
        public async Task C6_Areas()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            var orgUnit = Guid.NewGuid();
            // Hall is created through the company route with only OrgUnitGuid in the body, yet the
            // company filter below finds it, so the company guid reaches the record through the
            // call.
            Guid hall = await _service.CreateAreaForCompanyAsync(token, company, new AreaDto { Name = "Hall", OrgUnitGuid = orgUnit });
            Guid yard = await _service.CreateAreaAsync(token, new AreaDto { CompanyGuid = Torrador, Name = "Yard" });

            // Intersecting with the two new guids hides areas made by other tests. The default
            // list shows the Torrador area but not the one under the fresh company, while both
            // all-area calls include it.
            Assert.Equal(new[] { yard }, (await _service.GetAreaListAsync(token)).Select(x => x.AreaGuid).Intersect(new[] { hall, yard }));
            Assert.Contains(await _service.GetAllAreaListAsync(token), x => x.AreaGuid == hall);
            Assert.Contains(await _service.GetAllAreasAsync(token), x => x.AreaGuid == hall);
            Assert.Equal(hall, Assert.Single(await _service.GetAreaListByCompanyGuid(token, company)).AreaGuid);
            Assert.Equal(hall, Assert.Single(await _service.GetAreaListForOrgUnitAsync(token, orgUnit)).AreaGuid);
            // The search sends lower-case "hall" and still finds "Hall", so name matching here
            // ignores case.
            Assert.Equal(hall, (await _service.GetAreaByNameAsync(token, new AreaSearchCriteriaDto { CompanyGuid = company, Name = "hall" })).AreaGuid);
            Assert.True(await _service.UpdateAreaAsync(token, new AreaDto { AreaGuid = yard, CompanyGuid = Torrador, Name = "Dock" }));
            Assert.Equal("Dock", (await _service.GetAreaAsync(token, yard)).Name);
            Assert.True(await _service.DeleteAreaAsync(token, yard));
            // After deletion, a search for the new name is NotFound; for that to hold, the rename
            // to Dock must have been stored first.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetAreaByNameAsync(token, new AreaSearchCriteriaDto { CompanyGuid = Torrador, Name = "Dock" }));
        }

        [Fact]
        public async Task C7_AreaTypes()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid id = await _service.CreateAreaTypeAsync(token, new AreaTypeDto { CompanyGuid = company, Name = "Noisy" });
            // A second type under another random company checks that the company filter leaves it
            // out.
            await _service.CreateAreaTypeAsync(token, new AreaTypeDto { CompanyGuid = Guid.NewGuid(), Name = "Quiet" });

            Assert.Equal(id, Assert.Single(await _service.GetAreaTypeListAsync(token, company)).AreaTypeGuid);
            Assert.Equal(id, Assert.Single(await _service.GetAreaTypeListWithCompanyAsync(token, company)).AreaTypeGuid);
            Assert.True(await _service.UpdateAreaTypeAsync(token, new AreaTypeDto { AreaTypeGuid = id, CompanyGuid = company, Name = "Loud" }));
            Assert.Equal("Loud", (await _service.GetAreaTypeAsync(token, id)).Name);
            Assert.True(await _service.DeleteAreaTypeAsync(token, id));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetAreaTypeAsync(token, id));
        }

        [Fact]
        public async Task C8_Locations()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid first = await _service.CreateLocationForCompanyAsync(token, company, new LocationDto { Name = "North" });
            // The second location belongs to a different random company, so both company-filtered
            // lists hold only the first.
            Guid second = await _service.CreateLocationAsync(token, new LocationDto { CompanyGuid = Guid.NewGuid(), Name = "South" });

            Assert.Equal(first, Assert.Single(await _service.GetLocationListAsync(token, company)).LocationGuid);
            Assert.Equal(first, Assert.Single(await _service.GetLocationListForCompanyAsync(token, company)).LocationGuid);
            // The update succeeds with just the location guid and the new name in the body.
            Assert.True(await _service.UpdateLocationAsync(token, new LocationDto { LocationGuid = second, Name = "East" }));
            Assert.Equal("East", (await _service.GetLocationAsync(token, second)).Name);
            Assert.True(await _service.DeleteLocationAsync(token, second));
            // Updating a location that was deleted raises NotFound instead of returning false.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateLocationAsync(token, new LocationDto { LocationGuid = second }));
        }

        [Fact]
        public async Task C9_LocationTypes()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            // The random company guid limits the filtered list to this single type.
            Guid id = await _service.CreateLocationTypeAsync(token, new LocationTypeDto { CompanyGuid = company, Name = "Site" });

            Assert.Equal(id, Assert.Single(await _service.GetLocationTypeListAsync(token, company)).LocationTypeGuid);
            Assert.True(await _service.UpdateLocationTypeAsync(token, new LocationTypeDto { LocationTypeGuid = id, CompanyGuid = company, Name = "Depot" }));
            Assert.Equal("Depot", (await _service.GetLocationTypeAsync(token, id)).Name);
            Assert.True(await _service.DeleteLocationTypeAsync(token, id));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.DeleteLocationTypeAsync(token, id));
        }

        [Fact]
        public async Task C10_SiteHierarchy()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid siteGuid = Guid.NewGuid(), hallGuid = Guid.NewGuid(), bayGuid = Guid.NewGuid();
            // A three-level tree, Site then Hall then Bay, built from nested ChildElements arrays
            // with the guids set by the caller.
            var tree = new[]
            {
                new SiteElementDto
                {
                    ElementGuid = siteGuid, ElementName = "Site",
                    ChildElements = new[] { new SiteElementDto { ElementGuid = hallGuid, ElementName = "Hall", ChildElements = new[] { new SiteElementDto { ElementGuid = bayGuid, ElementName = "Bay" } } } }
                }
            };
            // The same tree is stored once without a company and once for the fresh company guid,
            // and the company's flattened list is checked next.
            Assert.True(await _service.UpdateSiteHierarchyAsync(token, tree));
            Assert.True(await _service.UpdateSiteHierarchyForCompanyAsync(token, company, tree));

            // Flatten yields each parent before its children, so the chain comes out as site,
            // hall, bay.
            Assert.Equal(new[] { siteGuid, hallGuid, bayGuid }, (await _service.GetSiteHierarchyAsync(token)).Flatten().Select(x => x.ElementGuid.Value));
            var flat = await _service.GetSiteHierarchyFlattenedElementListAsync(token, company);
            // Each flattened entry carries its parent's guid and name; the root has null for both.
            Assert.Equal(new[] { (siteGuid, (Guid?)null, (string)null), (hallGuid, siteGuid, "Site"), (bayGuid, hallGuid, "Hall") },
                flat.Select(x => (x.ElementGuid.Value, x.ParentGuid, x.ParentName)));
            Assert.Equal(siteGuid, Assert.Single(await _service.GetSiteHierarchyTopLevelElementListAsync(token)).ElementGuid);
            Assert.Single(await _service.GetSiteHierarchyForCompanyAsync(token, company));

            // The new element is sent without a guid and placed under Bay, and the call returns
            // the guid it was given.
            Guid added = await _service.CreateSiteElementAsync(token, new SiteElementDto { ElementName = "Booth", ParentGuid = bayGuid });
            Assert.Equal("Booth", (await _service.GetSiteElementAsync(token, added)).ElementName);
            // Unlike most updates, UpdateSiteElementAsync returns the guid of the element it
            // changed instead of a bool.
            Assert.Equal(added, await _service.UpdateSiteElementAsync(token, new SiteElementDto { ElementGuid = added, ElementName = "Cabin" }));
            Assert.Contains(await _service.GetSiteHierarchyFlattenedElementListAsync(token), x => x.ElementName == "Cabin" && x.ParentGuid == bayGuid);
            // Renaming the middle node in place must keep its subtree: the full walk afterwards
            // still lists Bay and Cabin under it.
            var hall = await _service.GetSiteElementAsync(token, hallGuid);
            hall.ElementName = "Shed";
            Assert.Equal(hallGuid, await _service.UpdateSiteElementAsync(token, hall));
            Assert.Equal(new[] { "Site", "Shed", "Bay", "Cabin" }, (await _service.GetSiteHierarchyAsync(token)).Flatten().Select(x => x.ElementName));
            // A null tree is expected to fail with BadRequestCommunicationException.
            await Assert.ThrowsAsync<BadRequestCommunicationException>(() => _service.UpdateSiteHierarchyAsync(token, null));
            Assert.True(await _service.DeleteSiteElementAsync(token, added));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetSiteElementAsync(token, added));
        }

        [Fact]
        public async Task C11_Beacons()
        {
            string token = await _backend.TokenAsync();
            Guid area = await _service.CreateAreaAsync(token, new AreaDto { CompanyGuid = Torrador, Name = "Gate" });
            // The beacon is attached to a real area under Torrador, so the namespace lookup below
            // can resolve it by namespace together with company.
            Guid beacon = await _service.CreateBeaconAsync(token, new BeaconDto { AreaGuid = area, Namespace = "ns-1" });

            Assert.Contains(await _service.GetBeaconListAsync(token), x => x.BeaconGuid == beacon);
            Assert.Equal(beacon, Assert.Single(await _service.GetBeaconListForAreaAsync(token, area)).BeaconGuid);
            Assert.True(await _service.UpdateBeaconAsync(token, new BeaconDto { BeaconGuid = beacon, AreaGuid = area, Namespace = "ns-2" }));
            Assert.Equal("ns-2", (await _service.GetBeaconAsync(token, beacon)).Namespace);
            // The connected-area lookups depend on this connection step; C14 shows that the lookup
            // is NotFound before any connection is made.
            Assert.True(await _service.UpdateBeaconConnectionAsync(token, new BeaconDto { BeaconGuid = beacon, AreaGuid = area, Namespace = "ns-2" }));
            Assert.Equal(area, (await _service.GetConnectedAreaByNamespaceAsync(token, "ns-2", Torrador)).AreaGuid);
            Assert.True(await _service.DeleteBeaconAsync(token, beacon));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetBeaconAsync(token, beacon));
        }

        [Fact]
        public async Task C12_AreaTags()
        {
            string token = await _backend.TokenAsync();
            var area = Guid.NewGuid();
            Guid tag = await _service.CreateAreaTagAsync(token, new AreaTagDto { AreaGuid = area, Name = "Loud" });

            Assert.Contains(await _service.GetTagsListAsync(token), x => x.AreaTagGuid == tag);
            Assert.True(await _service.UpdateAreaTagAsync(token, new AreaTagDto { AreaTagGuid = tag, AreaGuid = area, Name = "Quiet" }));
            Assert.Equal("Quiet", Assert.Single(await _service.GetTagsForAreaListAsync(token, area)).Name);
            // Tag types come from fixed reference data, which holds two entries.
            Assert.Equal(2, (await _service.GetTagTypesListAsync(token)).Count);
            Assert.True(await _service.DeleteAreaTagAsync(token, tag));
            // Removing the only tag leaves an empty list for the area, not a NotFound error.
            Assert.Empty(await _service.GetTagsForAreaListAsync(token, area));
        }

        [Fact]
        public async Task C13_CompanyConfiguration()
        {
            string token = await _backend.TokenAsync();

            Assert.True(await _service.UpdateCompanyConfigurationAsync(token, new CompanyConfigDto { CompanyGuid = Torrador, Configuration = "a" }));
            // The second update for the same company replaces the first, so a single configuration
            // with value b is left.
            Assert.True(await _service.UpdateCompanyConfigurationAsync(token, new CompanyConfigDto { CompanyGuid = Torrador, Configuration = "b" }));

            // This lookup takes the company guid as a string, not a Guid.
            Assert.Equal("b", (await _service.GetCompanyConfigurationAsync(token, Torrador.ToString())).Configuration);
            Assert.Single(await _service.GetAllCompanyConfigurationsAsync(token));
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetCompanyConfigurationAsync(token, Guid.NewGuid().ToString()));
        }

        [Fact]
        public async Task C14_ConnectedAreas()
        {
            string token = await _backend.TokenAsync();
            var company = Guid.NewGuid();
            Guid area = await _service.CreateAreaForCompanyAsync(token, company, new AreaDto { Name = "Press" });
            Guid beacon = await _service.CreateBeaconAsync(token, new BeaconDto { AreaGuid = area, Namespace = "press" });
            // Before its beacon is connected, the area does not count as a connected area, so the
            // lookup is NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.GetConnectedAreaAsync(token, area));

            // The result of the connection call is ignored here; only its effect on the lookups
            // below is checked.
            await _service.UpdateBeaconConnectionAsync(token, new BeaconDto { BeaconGuid = beacon, AreaGuid = area, Namespace = "press" });
            Assert.True(await _service.UpdateBeaconAsync(token, new BeaconDto { BeaconGuid = beacon, AreaGuid = area, Namespace = "press" }));

            Assert.Equal(area, Assert.Single(await _service.GetConnectedAreaListForCompanyAsync(token, company)).AreaGuid);
            // The connected-area DTO carries the namespace of the beacon that is connected to it.
            Assert.Equal("press", (await _service.GetConnectedAreaAsync(token, area)).Namespace);
            Assert.Equal(area, (await _service.GetConnectedAreaByNamespaceAsync(token, "press", company)).AreaGuid);
        }

        [Fact]
        public async Task C15_Statuses()
        {
            string token = await _backend.TokenAsync();
            Guid area = await _service.CreateAreaAsync(token, new AreaDto { CompanyGuid = Torrador, Name = "Store" });
            Guid location = await _service.CreateLocationAsync(token, new LocationDto { CompanyGuid = Torrador, Name = "Shed" });
            Guid orgUnit = await _service.CreateOrgUnitAsync(token, new OrgUnitDto { CompanyGuid = Torrador, Name = "Team" });

            // The status reference list is expected to hold exactly ACTIVE and INACTIVE, in that
            // order.
            Assert.Equal(new[] { "ACTIVE", "INACTIVE" }, (await _service.GetHierarchyElementStatusListAsync(token)).Select(x => x.Code));
            Assert.True(await _service.UpdateAreaStatusAsync(token, area, "INACTIVE"));
            Assert.True(await _service.UpdateLocationStatusAsync(token, location, "INACTIVE"));
            Assert.True(await _service.UpdateOrgUnitStatusAsync(token, orgUnit, "ACTIVE"));
            // Each record is read straight from the store by table, key field and guid text, and
            // its HierarchyElementStatusCode field is compared, because the DTOs are not fetched
            // again.
            var store = _backend.Backend.Store;
            Assert.Equal(new[] { "INACTIVE", "INACTIVE", "ACTIVE" }, new[]
            {
                store.Find("areas", "AreaGuid", area.ToString()), store.Find("locations", "LocationGuid", location.ToString()), store.Find("orgUnits", "OrgUnitGuid", orgUnit.ToString())
            }.Select(x => (string)x["HierarchyElementStatusCode"]));
            // A status update for an unknown area guid is NotFound.
            await Assert.ThrowsAsync<NotFoundCommunicationException>(() => _service.UpdateAreaStatusAsync(token, Guid.NewGuid(), "ACTIVE"));
        }

        [Fact]
        public async Task C16_MetricsAndSync()
        {
            string token = await _backend.TokenAsync();
            // Ticks taken before any change act as the since marker, so only the changes made
            // below fall after it.
            long since = DateTime.UtcNow.Ticks;
            Guid area = await _service.CreateAreaAsync(token, new AreaDto { CompanyGuid = Torrador, Name = "Roof" });
            Guid location = await _service.CreateLocationAsync(token, new LocationDto { CompanyGuid = Torrador, Name = "Tower" });
            // The location is created and deleted inside the window, and the feed is expected to
            // show only one Delete entry for it.
            await _service.DeleteLocationAsync(token, location);

            var changed = await _service.GetCompanyChangedList(token, since);
            Assert.Equal(("Create", area, Torrador), (changed.Areas.Single().Type, changed.Areas.Single().AreaGuid, changed.Areas.Single().CompanyGuid));
            Assert.Equal(("Delete", location), (changed.Locations.Single().Type, changed.Locations.Single().LocationGuid));
            // No org unit changed after the marker, so that part of the feed is empty.
            Assert.Empty(changed.OrgUnits);

            var metrics = await _service.GetCompanyHierarchyMetrics(token);
            // Other tests in the class also add rows to the shared store, so the expected counts
            // are read from the store instead of being fixed numbers.
            Assert.Equal((_backend.Backend.Store.All("areas").Count(), _backend.Backend.Store.All("locations").Count()), (metrics.AreaCount, metrics.LocationCount));
        }
    }
}
