/*
 * Converter for new firewall widget requests. All validation and construction come from
 * BaseNewDataGuardWidgetConverter; this class only binds NewFirewallWidget to the FirewallWidget
 * domain type.
 */
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.Widgets;
using FirewallWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.FirewallWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    public class NewFirewallWidgetConverter: BaseNewDataGuardWidgetConverter<NewFirewallWidget, FirewallWidget>
    {
        /// <summary>
        /// Every dependency goes straight to the base constructor, and none is kept here.
        /// </summary>
        public NewFirewallWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService) : base(dashboardRepository, widgetFactory, devicesAtlasTreeService)
        {
        }
    }
}
