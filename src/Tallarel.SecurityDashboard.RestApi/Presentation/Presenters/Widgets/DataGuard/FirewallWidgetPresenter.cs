/*
 * Presents the firewall data-guard widget through the shared base mapping and adds no fields
 * beyond the common data-guard set.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard
{
    public class FirewallWidgetPresenter
        : BaseDataGuardWidgetPresenter<DomainModel.Dashboard.DataGuard.FirewallWidget, RestModels.Widget.DataGuard.FirewallWidget>
    {
        public FirewallWidgetPresenter(IWidgetAccessService widgetAccessService) : base(widgetAccessService)
        {
        }
    }
}
