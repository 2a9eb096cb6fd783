/*
 * Returns the firewall table for the widget's map from the DataGuard remote module. Locked
 * dashboards are refused first.
 */
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class FirewallDataService : IWidgetDataService<FirewallWidget>
{
    private readonly IDataGuardRemoteModule _dataGuardRemoteModule;

    public FirewallDataService(IDataGuardRemoteModule dataGuardRemoteModule)
    {
        _dataGuardRemoteModule = dataGuardRemoteModule;
    }

    public object GetData(FirewallWidget widget, object ordering)
    {
        Require.IsFalse(
            widget.Dashboard.Locked,
            () => new DashboardLockedException());

        // The widget's SortField is cast directly to the remote enum; C# does not check that the
        // value is a defined member.
        return _dataGuardRemoteModule.GetFirewallTable(widget.MapId, (GetFirewallTableSortField)widget.SortField);
    }
}
