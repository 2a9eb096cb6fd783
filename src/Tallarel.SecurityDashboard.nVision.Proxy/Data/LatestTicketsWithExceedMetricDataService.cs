/*
 * Returns the latest helpdesk tickets that exceed a metric, fetched through HubProvider. The
 * request is refused when the dashboard is locked or when the Helpdesk module is not active.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class LatestTicketsWithExceedMetricDataService : IWidgetDataService<LatestTicketsWithExceedMetricWidget>
{
    private readonly IActiveModulesConfig _activeModulesConfig;

    public LatestTicketsWithExceedMetricDataService(
        IActiveModulesConfig activeModulesConfig)
    {
        _activeModulesConfig = activeModulesConfig;
    }

    public object GetData(LatestTicketsWithExceedMetricWidget widget, object ordering)
    {
        Require.IsFalse(
            widget.Dashboard.Locked,
            () => new DashboardLockedException());

        // A null NVisionActiveModules counts as inactive. The HasValue test also guards Value from
        // throwing.
        Require.IsTrue(
            _activeModulesConfig.NVisionActiveModules.HasValue &&
            _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(
                NVisionActiveModules.Helpdesk),
            () => new ModuleDisabledException(NVisionModules.Helpdesk));

        // The request carries the widget's TimeResolveType and nothing else from the widget.
        return HubProvider.Get(new LatestTicketsWithExceedMetricModel(widget.TimeResolveType));
    }
}
