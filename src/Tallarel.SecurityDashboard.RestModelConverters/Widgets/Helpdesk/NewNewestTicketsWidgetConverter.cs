/*
 * Creates a new newest-tickets widget from a creation request. After the base class's general-data
 * validation, it assigns a fresh Guid, copies the label, column and row, and attaches the
 * dashboard loaded by the request's dashboard id. The widget gets no settings beyond these.
 */
using System;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.SecurityDashboard.Widgets;
using NewestTicketsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.NewestTicketsWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk
{
    public class NewNewestTicketsWidgetConverter: BaseWidgetConverter, IRestModelConverter<NewNewestTicketsWidget, NewestTicketsWidget>
    {
        public NewNewestTicketsWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory):
            base(dashboardRepository, widgetFactory)
        {
        }

        public NewestTicketsWidget Convert(NewNewestTicketsWidget restModel)
        {
            // Validation comes first, so a rejected request never reaches the dashboard lookup.
            ValidateGeneralData(restModel);

            return new NewestTicketsWidget {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
            };
        }
    }
}
