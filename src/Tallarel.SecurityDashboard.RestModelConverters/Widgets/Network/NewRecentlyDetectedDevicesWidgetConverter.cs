/*
 * Converts a REST request for a new recently detected devices widget into its domain type. After
 * the base-class checks, it asks the atlas tree service whether the map exists and throws if it
 * does not. Otherwise it builds the widget with a fresh Guid, the request's label and position,
 * and the dashboard loaded from the repository.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;
using RecentlyDetectedDevicesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.RecentlyDetectedDevicesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    public class NewRecentlyDetectedDevicesWidgetConverter : BaseWidgetConverter, IRestModelConverter<NewRecentlyDetectedDevicesWidget, RecentlyDetectedDevicesWidget>
    {
        /// <summary>
        /// Consulted once per conversion to confirm the map id.
        /// </summary>
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public NewRecentlyDetectedDevicesWidgetConverter(
            IDashboardRepository dashboardRepository,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IWidgetFactory widgetFactory) : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public RecentlyDetectedDevicesWidget Convert(NewRecentlyDetectedDevicesWidget restModel)
        {
            ValidateGeneralData(restModel);

            // The map check comes before the dashboard lookup below, so an unknown map fails
            // before the repository is read.
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () =>
                new ArgumentException<NewRecentlyDetectedDevicesWidget>($"Map not found!", ExceptionType.Undefined));

            // MapId is the only type-specific field; the rest is set the same way as in the other
            // new-widget converters.
            return new RecentlyDetectedDevicesWidget
            {
                Id = System.Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                MapId = restModel.MapId
            };
        }
    }
}
