/*
 * Contract for creating a widget instance from a widget type name.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Widgets
{
    public interface IWidgetFactory
    {
        Widget CreateWidget(string widgetType);
    }
}
