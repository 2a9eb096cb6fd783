/*
 * Turns a newest-tickets helpdesk widget into its REST model. It copies identity, layout, lock
 * state and last-update time, and asks the access service whether this widget is read-only.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk
{
    public class NewestTicketsWidgetPresenter : IPresenter<DomainModel.Dashboard.Helpdesk.NewestTicketsWidget, RestModels.Widget.Helpdesk.NewestTicketsWidget>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public NewestTicketsWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        public RestModels.Widget.Helpdesk.NewestTicketsWidget Present(DomainModel.Dashboard.Helpdesk.NewestTicketsWidget presentable)
        {
            // Only common widget fields are mapped here. A null Dashboard on the domain widget
            // makes the DashboardId read throw NullReferenceException.
            return new RestModels.Widget.Helpdesk.NewestTicketsWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
            };
        }
    }
}
