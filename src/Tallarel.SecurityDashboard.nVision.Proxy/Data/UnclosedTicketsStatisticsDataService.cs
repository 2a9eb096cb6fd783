/*
 * Returns unclosed helpdesk ticket statistics grouped by priority, status or category. GetData
 * rejects a locked dashboard and a disabled Helpdesk module. It then sends the request model that
 * matches the widget's StatisticType through HubProvider and returns the answer unchanged.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class
        UnclosedTicketsStatisticsDataService : IWidgetDataService<UnclosedTicketsStatisticsWidget>
    {
        private readonly IActiveModulesConfig _activeModulesConfig;

        public UnclosedTicketsStatisticsDataService(IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
        }

        public object GetData(UnclosedTicketsStatisticsWidget widget, object ordering)
        {
            Require.IsFalse<DashboardLockedException>(widget.Dashboard.Locked,
                () => new DashboardLockedException());

            // A module configuration with no value counts as disabled. The && keeps Value from
            // being read when HasValue is false.
            Require.IsTrue<ModuleDisabledException>(_activeModulesConfig.NVisionActiveModules.HasValue &&
                                                    _activeModulesConfig.NVisionActiveModules.Value.IsModuleActiveInApp(NVisionActiveModules.Helpdesk),
                () => new ModuleDisabledException(NVisionModules.Helpdesk));
            switch (widget.StatisticType)
            {
                case UnclosedTicketsStatisticType.Priority:
                    return HubProvider.Get(new UnclosedTicketStatisticsByPriorityModel());
                case UnclosedTicketsStatisticType.Status:
                    return
                        HubProvider.Get(new UnclosedTicketStatisticsByStatusModel());
                case UnclosedTicketsStatisticType.Category:
                    // With CategoryFilter.All an empty Guid array is sent in place of the widget's
                    // chosen categories. Otherwise IncludedCategories is copied into a new array.
                    return HubProvider.Get(new UnclosedTicketStatisticsByCategoryModel
                    {
                        IncludedCategories = widget.CategoryFilter == CategoryFilter.All
                            ? Array.Empty<Guid>()
                            : widget.IncludedCategories.ToArray()
                    });
                // A statistic type outside the three handled cases throws
                // ArgumentOutOfRangeException without making a hub request.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
