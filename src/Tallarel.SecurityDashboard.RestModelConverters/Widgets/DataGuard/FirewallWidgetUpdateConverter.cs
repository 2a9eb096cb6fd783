/*
 * Update converter for firewall widgets. It plugs FirewallWidgetUpdater into the generic DataGuard
 * update converter by supplying it through CreateUpdater.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using FirewallWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.FirewallWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard;

internal class FirewallWidgetUpdateConverter :
    BaseDataGuardWidgetConverter<UpdateFirewallWidget, FirewallWidget, FirewallWidgetUpdater>
{
    public FirewallWidgetUpdateConverter(IWidgetRepository widgetRepository, IDevicesAtlasTreeService devicesAtlasTreeService)
        : base(widgetRepository, devicesAtlasTreeService)
    {
    }

    /// <summary>
    /// Builds the updater from the widget id, then the new label, then the old label. The arguments
    /// must stay in that order to match the FirewallWidgetUpdater constructor.
    /// </summary>
    protected override FirewallWidgetUpdater CreateUpdater(Guid id, string newLabel, string oldLabel)
    {
        return new FirewallWidgetUpdater(id, newLabel, oldLabel);
    }
}
