/*
 * Turns an oldest-tickets helpdesk widget into its REST model. It copies identity, layout, lock
 * state and last-update time, and asks the access service whether this widget is read-only.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk
{
    public class OldestTicketsWidgetPresenter : IPresenter<DomainModel.Dashboard.Helpdesk.OldestTicketsWidget, RestModels.Widget.Helpdesk.OldestTicketsWidget>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public OldestTicketsWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        public RestModels.Widget.Helpdesk.OldestTicketsWidget Present(DomainModel.Dashboard.Helpdesk.OldestTicketsWidget presentable)
        {
            // Only common widget fields are mapped, with no data fetched. A null Dashboard on the
            // domain widget makes the DashboardId read throw NullReferenceException.
            return new RestModels.Widget.Helpdesk.OldestTicketsWidget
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
