/*
 * Both fixtures, the database and the peer, are shared by every test of the class, while xUnit
 * builds a new instance of the class for each test. The constructor therefore registers the
 * courier handlers and the device atlas module on the peer only the first time. Atlas wraps that
 * module for the widgets' data services. The first test writes rows straight into the database's
 * device, map and alert views and reads alerts through AlertsGeneratedWidgetDataService. The
 * second expects RecentlyDetectedDevicesWidgetDataService to throw ModuleDisabledException.
 */
using System.Linq;
using Castle.MicroKernel.Registration;
using Tallarel.Core.App;
using Tallarel.Core.App.CommandExecutor;
using Tallarel.Core.CQHandle.Query.Settings.License;
using Tallarel.nVision.Web.SecurityDashboard;
using Tallarel.nVision.Web.Tests.Courier;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.Shared.Network;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// Widget data built from nVision's views in the database and from the nVision stand-in's
    /// Courier answers (its device atlas, its licence), through the widgets' data services.
    /// </summary>
    public class WidgetDataTests : IClassFixture<SecurityDashboardDatabase>, IClassFixture<NVisionPeer>
    {
        private readonly SecurityDashboardDatabase _database;
        private readonly NVisionPeer _peer;

        public WidgetDataTests(SecurityDashboardDatabase database, NVisionPeer peer)
        {
            _database = database;
            _peer = peer;
            // The peer outlives each test instance, so registering again would add a second
            // component for the same service. HasComponent keeps the registration to the first
            // construction.
            if (!peer.Container.Kernel.HasComponent(typeof(IDevicesAtlasTreeRemoteModule)))
            {
                var handlers = new HandlerContainer();
                handlers.RegisterAssembly<LicenseInfoQueryHandler>();
                peer.Container.Register(Component.For<HandlerContainer>().Instance(handlers));
                peer.Container.RegisterCourierModule<IDevicesAtlasTreeRemoteModule>();
            }
        }

        /// <summary>
        /// Each read builds a new service over the module resolved from the peer's container.
        /// </summary>
        private DevicesAtlasTreeService Atlas => new DevicesAtlasTreeService(_peer.Container.Resolve<IDevicesAtlasTreeRemoteModule>());

        [Fact]
        public void TheEventsViewerListsTheAlertsOfItsMapAndImportances()
        {
            // The rows stay in the shared database for the rest of the class. Device 1 (critical)
            // is on map 7 and device 2 is on map 8. Alerts 11 and 12 belong to device 1, and alert
            // 13 belongs to device 2.
            _database.Execute(@"
                insert into public.view_sd_devices (device_id, device_name, device_ip, device_type, device_importance, created)
                    values (1, 'router', '10.0.0.1', 'router', 'critical', now()), (2, 'printer', '10.0.0.2', 'printer', 'low', now());
                insert into public.view_sd_devices_on_maps (device_id, map_id) values (1, 7), (2, 8);
                insert into public.view_sd_alerts_generated (id, description, device_id, importance, status, start_time, end_time) values
                    (11, 'link down', 1, 'critical', 'open', now(), now()),
                    (12, 'slow', 1, 'low', 'closed', now(), now()),
                    (13, 'paper out', 2, 'critical', 'open', now(), now());");

            using (var module = new SecurityDashboardModule(_database))
            {
                var service = new AlertsGeneratedWidgetDataService(module.Context, Atlas);
                var widget = new EventsViewerWidget
                {
                    Dashboard = module.NewDashboard("network"), MapId = 7,
                    IncludedEventImportances = new[] { EventImportance.Critical, EventImportance.Important }
                };

                // Trace: map 7 holds only device 1, so alerts 11 and 12 remain. The
                // Critical/Important filter drops 12 (low), leaving 11 with status open. Alert 13
                // is excluded because its device is on map 8.
                var alerts = (AlertsGeneratedWidgetDataService.AlertsGeneratedWidgetItem[])service.GetData(widget, null);

                Assert.Equal(new[] { 11 }, alerts.Select(a => a.Id));
                Assert.Equal(AlertStatus.Open, alerts[0].Status);
                // Switching to map 9, which no inserted row uses, makes GetData throw
                // MapNotFoundException.
                widget.MapId = 9;
                Assert.Throws<MapNotFoundException>(() => service.GetData(widget, null));
            }
        }

        [Fact]
        public void ALicensedWidgetGetsNoDataWhileNVisionRefusesTheLicence()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                // The unit of work gets the peer's container and the module's context.
                var service = new RecentlyDetectedDevicesWidgetDataService(module.Context, Atlas, new UnitOfWorkImpl(_peer.Container, module.Context));
                var widget = new RecentlyDetectedDevicesWidget { Dashboard = module.NewDashboard("devices") };

                // The licence the peer answers with makes GetData throw ModuleDisabledException
                // instead of returning data.
                Assert.Throws<ModuleDisabledException>(() => service.GetData(widget, null));
            }
        }
    }
}
