/*
 * Contract for deciding whether the current caller sees a widget as read-only.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Widgets
{
    public interface IWidgetAccessService
    {
        bool IsWidgetReadonly(Widget widget);
    }
}
