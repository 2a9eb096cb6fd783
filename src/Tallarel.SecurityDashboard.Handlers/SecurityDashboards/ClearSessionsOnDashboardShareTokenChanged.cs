/*
 * When a dashboard's share token changes, this handler clears all shared sessions for that
 * dashboard through the dashboard service and then commits. Sessions opened under the previous
 * token are not kept.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;

namespace Tallarel.SecurityDashboard.Handlers.SecurityDashboards
{
    public class ClearSessionsOnDashboardShareTokenChanged : IHandle<DashboardShareTokenChanged>
    {
        private readonly IDashboardService _dashboardService;
        private readonly IUnitOfWork _unitOfWork;

        public ClearSessionsOnDashboardShareTokenChanged(IDashboardService dashboardService, IUnitOfWork unitOfWork)
        {
            _dashboardService = dashboardService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// This runs the same steps as the share-disabled handler, clearing by dashboard id and
        /// then saving, so changing the token ends existing shared sessions the same way.
        /// </summary>
        public void Handle(DashboardShareTokenChanged domainEvent)
        {
            _dashboardService.ClearAllSharedDashboardSessions(domainEvent.DashboardId);
            _unitOfWork.SaveChanges();
        }
    }
}
