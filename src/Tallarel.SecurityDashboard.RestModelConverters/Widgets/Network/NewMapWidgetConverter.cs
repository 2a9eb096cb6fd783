/*
 * Converts a REST request for a new map widget into the domain MapWidget, with a new Guid as its
 * id and the dashboard loaded by id. Beyond the base-class ValidateGeneralData call it adds no
 * checks of its own, and the map id is carried over without a lookup.
 */
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;
using MapWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.MapWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    public class NewMapWidgetConverter : BaseWidgetConverter, IRestModelConverter<NewMapWidget, MapWidget>
    {
        public NewMapWidgetConverter(
            IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory) : base(dashboardRepository, widgetFactory)
        {
        }

        public MapWidget Convert(NewMapWidget restModel)
        {
            ValidateGeneralData(restModel);

            return new MapWidget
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
