/*
 * Returns upcoming SLA metric warnings for the helpdesk. GetData rejects a locked dashboard and
 * requires the Helpdesk module flag to be present and active. It then forwards the widget's
 * TimeResolveType to HubProvider in a request model and returns the hub's answer as is. The two
 * checks run in that order, so a locked dashboard is reported even when the module is also
 * disabled.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class UpcomingSLAMetricWarningsWidgetDataService : IWidgetDataService<
        UpcomingSLAMetricWarningsWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        public UpcomingSLAMetricWarningsWidgetDataService(IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
        }

        public object GetData(UpcomingSLAMetricWarningsWidget widget, object ordering)
        {
            Require.IsFalse<DashboardLockedException>(widget.Dashboard.Locked,
                () => new DashboardLockedException());

            Require.IsTrue<ModuleDisabledException>(_activeModulesConfig.NVisionActiveModules.HasValue &&
                                                    _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.Helpdesk),
                () => new ModuleDisabledException(NVisionModules.Helpdesk));
            return
                HubProvider.Get(new UpcomingSLAMetricWarningsRequestModel(widget.TimeResolveType));
        }
    }
}
