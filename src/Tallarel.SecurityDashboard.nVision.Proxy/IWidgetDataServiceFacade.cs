/*
 * Single generic entry point for widget data; `in` passes the widget by read-only reference.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public interface IWidgetDataServiceFacade
    {
        object GetData<TWidget>(in TWidget widget, object ordering)
            where TWidget : Widget;
    }
}
