/*
 * Returns the ranking of the users with the most unproductive time today for one local user group.
 * GetData rejects a locked dashboard and requires the BusinessView module to be active and the
 * group to exist in the local repository. It then sends the request through HubProvider and
 * returns the answer as is.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.Users.Groups;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class UnproductiveTimeRankingDataService : IWidgetDataService<UnproductiveTimeRankingWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public UnproductiveTimeRankingDataService(ILocalUserGroupRepository localUserGroupRepository,
            IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public object GetData(UnproductiveTimeRankingWidget widget, object ordering)
        {
            Require.IsFalse<DashboardLockedException>(widget.Dashboard.Locked,
                () => new DashboardLockedException());

            // The active-module flag tested here is BusinessView, while a failure reports
            // NVisionModules.SmartTime. A configuration with no value also fails this check.
            Require.IsTrue<ModuleDisabledException>(_activeModulesConfig.NVisionActiveModules.HasValue &&
                                                    _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.BusinessView),
                () => new ModuleDisabledException(NVisionModules.SmartTime));

            Require.IsTrue<GroupNotFoundException>(
                _localUserGroupRepository.GetAll().Any(g => g.Id == widget.GroupId),
                () => new GroupNotFoundException(widget.GroupId));
            // The window covers the current local day. DateTime.Today is midnight, so a call at
            // 15:30 gives From at 00:00 that day and To at 00:00 the next day.
            return HubProvider.Get(new ProductivityUsersMostUnProductivityTime
            {
                GroupId = widget.GroupId,
                From = DateTime.Today,
                To = DateTime.Today.AddDays(1)
            });
        }
    }
}
