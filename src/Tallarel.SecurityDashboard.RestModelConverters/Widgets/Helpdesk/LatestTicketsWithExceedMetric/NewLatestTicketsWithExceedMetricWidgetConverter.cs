/*
 * Creates a new latest-tickets-with-exceed-metric widget from a creation request. After the base
 * class's general-data validation, it builds the widget with a fresh Guid and copies the label,
 * position and both helpdesk settings from the request. It then attaches the dashboard loaded from
 * the repository by the request's dashboard id.
 */
namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk.LatestTicketsWithExceedMetric
{
    using System;
    using Dashboard;
    using DomainModel.Dashboard.Helpdesk;
    using RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric;
    using Tallarel.SecurityDashboard.Widgets;
    using LatestTicketsWithExceedMetricWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget;

    public class NewLatestTicketsWithExceedMetricWidgetConverter: BaseWidgetConverter, IRestModelConverter<NewLatestTicketsWithExceedMetricWidget, LatestTicketsWithExceedMetricWidget>
    {
        public NewLatestTicketsWithExceedMetricWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory):
            base(dashboardRepository, widgetFactory)
        {
        }

        public LatestTicketsWithExceedMetricWidget Convert(NewLatestTicketsWithExceedMetricWidget restModel)
        {
            // This runs before anything is built, so a rejected request creates no widget and
            // loads no dashboard.
            ValidateGeneralData(restModel);

            return new LatestTicketsWithExceedMetricWidget {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                TimeResolveType = restModel.TimeResolveType,
                DataTimeColumnMode = restModel.DataTimeColumnMode
            };
        }
    }
}
