/*
 * Returns the productivity ranking for a local user group for the current day from the event hub.
 * It requires an unlocked dashboard, an active BusinessView module and a group id known to the
 * local group repository. It then sends the most-unproductive or the most-productive request,
 * depending on the widget's sorting order. The ordering argument is ignored.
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
    public class ProductivityRankingDataService : IWidgetDataService<ProductivityRankingWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public ProductivityRankingDataService(ILocalUserGroupRepository localUserGroupRepository,
            IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public object GetData(ProductivityRankingWidget widget, object ordering)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // The check requires the BusinessView module, while the failure names the SmartTime
            // module. A missing module value fails the check because HasValue is tested first.
            Require.IsTrue(
                _activeModulesConfig.NVisionActiveModules.HasValue &&
                _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.BusinessView),
                () => new ModuleDisabledException(NVisionModules.SmartTime));

            // Group existence is checked against the local repository, not the nVision groups
            // service.
            Require.IsTrue(_localUserGroupRepository.GetAll().Any(g => g.Id == widget.GroupId),
                () => new GroupNotFoundException(widget.GroupId));
            // The window is local midnight today to midnight tomorrow, for example 00:00 on the
            // 5th to 00:00 on the 6th.
            // Ascending order lists the least productive users first, descending the most
            // productive.
            switch (widget.ProductivitySorting)
            {
                // Both requests carry the same group id and day window; only the request type
                // differs.
                case ProductivitySortingOrder.Asc:
                    var productivityUserMostUnProductiveModel = new ProductivityUsersMostUnProductiveModel
                    {
                        GroupId = widget.GroupId,
                        From = DateTime.Today,
                        To = DateTime.Today.AddDays(1)
                    };
                    // The hub's reply is returned as is.
                    return HubProvider.Get(productivityUserMostUnProductiveModel);
                case ProductivitySortingOrder.Desc:
                    var productivityUserMostProductiveModel = new ProductivityUsersMostProductiveModel
                    {
                        GroupId = widget.GroupId,
                        From = DateTime.Today,
                        To = DateTime.Today.AddDays(1)
                    };
                    return HubProvider.Get(productivityUserMostProductiveModel);
            }

            // Reached only when ProductivitySorting is neither Asc nor Desc, since both of those
            // cases return.
            throw new ArgumentOutOfRangeException();
        }
    }
}
