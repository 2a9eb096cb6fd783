/*
 * Returns the newest unclosed helpdesk tickets through the event hub once the dashboard is
 * unlocked and the Helpdesk module is active. The ordering argument is not used.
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
    public class NewestTicketsDataService : IWidgetDataService<NewestTicketsWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        public NewestTicketsDataService(IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
        }

        public object GetData(NewestTicketsWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // HasValue is tested first, so when no active-modules value is configured the && stops
            // before Value is read, and the call fails with ModuleDisabledException.
            Require.IsTrue(
                _activeModulesConfig.NVisionActiveModules.HasValue &&
                _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.Helpdesk),
                () => new ModuleDisabledException(NVisionModules.Helpdesk));

            // The request model carries no widget settings.
            return HubProvider.Get(new NewestUnclosedTicketsModel());
        }
    }
}
