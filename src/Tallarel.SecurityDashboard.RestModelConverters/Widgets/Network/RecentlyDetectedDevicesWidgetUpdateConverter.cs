/*
 * Builds the updater for an existing recently detected devices widget. It checks that the
 * requested map exists, reads the stored widget for its current label, and returns an updater that
 * always carries the requested map id, whether or not it differs from the stored one.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using System;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    class RecentlyDetectedDevicesWidgetUpdateConverter : IRestUpdateModelConverter<UpdateRecentlyDetectedDevicesWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public RecentlyDetectedDevicesWidgetUpdateConverter(
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IWidgetRepository widgetRepository)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateRecentlyDetectedDevicesWidget restModel)
        {
            // Checked before the repository read, so an unknown map fails without loading the
            // widget.
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () =>
                new ArgumentException<UpdateRecentlyDetectedDevicesWidget>($"Map not found!", ExceptionType.Undefined));

            // No cast is needed here, since only Label is read from the stored widget.
            var widget = _widgetRepository.Get(pkey);

            return new RecentlyDetectedDevicesWidgetUpdater(
                pkey, restModel.Label, widget.Label)
            {
                MapId = restModel.MapId
            };
        }
    }
}
