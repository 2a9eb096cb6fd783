/*
 * Converter for new BitLocker widget requests. All validation and construction come from
 * BaseNewDataGuardWidgetConverter; this class only binds NewBitLockerWidget to the BitLockerWidget
 * domain type.
 */
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.Widgets;
using BitLockerWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.BitLockerWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    public class NewBitLockerWidgetConverter : BaseNewDataGuardWidgetConverter<NewBitLockerWidget, BitLockerWidget>
    {
        /// <summary>
        /// Every dependency goes straight to the base constructor, and none is kept here.
        /// </summary>
        public NewBitLockerWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService) : base(dashboardRepository, widgetFactory, devicesAtlasTreeService)
        {
        }
    }
}
