/*
 * Creates a new upcoming-SLA-metric-warnings widget from a creation request in the same way as the
 * latest-tickets converter. After general-data validation from the base class, the widget gets a
 * new Guid and the request's label, column, row, time-resolve type and date-time column mode. It
 * also gets the dashboard fetched by the request's dashboard id.
 */
namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk.LatestTicketsWithExceedMetric
{
    using System;
    using Dashboard;
    using DomainModel.Dashboard.Helpdesk;
    using RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget;
    using Tallarel.SecurityDashboard.Widgets;
    using UpcomingSLAMetricWarningsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget;

    public class NewUpcomingSLAMetricWarningsWidgetConverter: BaseWidgetConverter, IRestModelConverter<NewUpcomingSLAMetricWarningsWidget, UpcomingSLAMetricWarningsWidget>
    {
        public NewUpcomingSLAMetricWarningsWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory):
            base(dashboardRepository, widgetFactory)
        {
        }

        public UpcomingSLAMetricWarningsWidget Convert(NewUpcomingSLAMetricWarningsWidget restModel)
        {
            ValidateGeneralData(restModel);

            // Each call yields a distinct Id, so converting the same request twice gives two
            // separate widgets.
            return new UpcomingSLAMetricWarningsWidget {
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
