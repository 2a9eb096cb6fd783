/*
 * Converter for new antivirus widget requests. All validation and construction come from
 * BaseNewDataGuardWidgetConverter; this class only binds NewAntivirusWidget to the AntivirusWidget
 * domain type.
 */
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.Widgets;
using AntivirusWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.AntivirusWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    public class NewAntivirusWidgetConverter: BaseNewDataGuardWidgetConverter<NewAntivirusWidget, AntivirusWidget>
    {
        /// <summary>
        /// Every dependency goes straight to the base constructor, and none is kept here.
        /// </summary>
        public NewAntivirusWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService) : base(dashboardRepository, widgetFactory, devicesAtlasTreeService)
        {
        }
    }
}
