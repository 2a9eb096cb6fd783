/*
 * Creates a new oldest-tickets widget from a creation request. Once the base class's general-data
 * validation passes, the widget receives a new Guid and the request's label, column and row. It
 * also receives the dashboard fetched from the repository by the request's dashboard id.
 */
using System;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.SecurityDashboard.Widgets;
using OldestTicketsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.OldestTicketsWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk
{
    public class NewOldestTicketsWidgetConverter: BaseWidgetConverter, IRestModelConverter<NewOldestTicketsWidget, OldestTicketsWidget>
    {
        public NewOldestTicketsWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory):
            base(dashboardRepository, widgetFactory)
        {
        }

        public OldestTicketsWidget Convert(NewOldestTicketsWidget restModel)
        {
            ValidateGeneralData(restModel);

            // Only the identity, label, position and dashboard are set here.
            return new OldestTicketsWidget {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
            };
        }
    }
}
