/*
 * Update converter for BitLocker widgets. It plugs BitLockerWidgetUpdater into the generic
 * DataGuard update converter by supplying it through CreateUpdater.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using BitLockerWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.BitLockerWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard;

internal class BitLockerWidgetUpdateConverter :
    BaseDataGuardWidgetConverter<UpdateBitLockerWidget, BitLockerWidget, BitLockerWidgetUpdater>
{
    public BitLockerWidgetUpdateConverter(IWidgetRepository widgetRepository, IDevicesAtlasTreeService devicesAtlasTreeService)
        : base(widgetRepository, devicesAtlasTreeService)
    {
    }

    /// <summary>
    /// Builds the updater from the widget id, then the new label, then the old label. The arguments
    /// must stay in that order to match the BitLockerWidgetUpdater constructor.
    /// </summary>
    protected override BitLockerWidgetUpdater CreateUpdater(Guid id, string newLabel, string oldLabel)
    {
        return new BitLockerWidgetUpdater(id, newLabel, oldLabel);
    }
}
