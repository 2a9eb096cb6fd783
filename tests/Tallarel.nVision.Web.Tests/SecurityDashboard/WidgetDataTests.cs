using System.Linq;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.Shared.Network;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// Widget data built from nVision's views in the database and from nVision's answer for its
    /// device atlas (maps), through the widgets' data services.
    /// </summary>
    public class WidgetDataTests : IClassFixture<SecurityDashboardDatabase>
    {
        private readonly SecurityDashboardDatabase _database;

        public WidgetDataTests(SecurityDashboardDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void TheEventsViewerListsTheAlertsOfItsMapAndImportances()
        {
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
                var service = new AlertsGeneratedWidgetDataService(module.Context, new DevicesAtlasTreeService(new Atlas()));
                var widget = new EventsViewerWidget
                {
                    Dashboard = module.NewDashboard("network"), MapId = 7,
                    IncludedEventImportances = new[] { EventImportance.Critical, EventImportance.Important }
                };

                var alerts = ((AlertsGeneratedWidgetDataService.AlertsGeneratedWidgetItem[])service.GetData(widget, null)).ToArray();

                Assert.Equal(new[] { 11 }, alerts.Select(a => a.Id));
                Assert.Equal(AlertStatus.Open, alerts[0].Status);
                widget.MapId = 9;
                Assert.Throws<MapNotFoundException>(() => service.GetData(widget, null));
            }
        }

        /// <summary>nVision's device atlas as its Courier module answers it: the atlas and two maps.</summary>
        private class Atlas : IDevicesAtlasTreeRemoteModule
        {
            public AtlasTreeNode GetDevicesAtlasTree() => new AtlasTreeNode
            {
                Type = "atlas", Name = "Atlas",
                Nodes = new[] { new AtlasTreeNode { Id = 7, Type = "map", Name = "office" }, new AtlasTreeNode { Id = 8, Type = "map", Name = "store" } }
            };

            public MapData GetMapView(int mapId, int minMapWidth, int minMapHeight, int maxMapWidth, int maxMapHeight) => null;
        }
    }
}
