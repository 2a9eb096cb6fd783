/*
 * Data provider for one widget type; contravariant TWidget lets a service for a base widget serve
 * derived widgets.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public interface IWidgetDataService<in TWidget>
        where TWidget : Widget
    {
        object GetData(TWidget widget, object ordering);

    }
}
