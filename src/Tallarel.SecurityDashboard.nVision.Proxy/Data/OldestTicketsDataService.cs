/*
 * Returns the oldest unclosed helpdesk tickets from the event hub after checking that the
 * dashboard is not locked and that the Helpdesk module is active. The ordering argument is
 * ignored.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class OldestTicketsDataService : IWidgetDataService<OldestTicketsWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        public OldestTicketsDataService(IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
        }

        public object GetData(OldestTicketsWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // A missing active-modules value counts as disabled. The HasValue test short-circuits
            // the && before Value is touched, so the check fails with ModuleDisabledException.
            Require.IsTrue(
                _activeModulesConfig.NVisionActiveModules.HasValue &&
                _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.Helpdesk),
                () => new ModuleDisabledException(NVisionModules.Helpdesk));

            // No widget fields go into the request.
            return HubProvider.Get(new OldestUnclosedTicketsModel());
        }
    }
}
