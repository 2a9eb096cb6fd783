/*
 * When sharing is turned off for a dashboard, this handler asks the dashboard service to clear
 * every shared session for that dashboard's id. It then commits the unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;

namespace Tallarel.SecurityDashboard.Handlers.SecurityDashboards
{
    public class ClearSessionsOnDashboardShareDisabled : IHandle<DashboardShareDisabled>
    {
        private readonly IDashboardService _dashboardService;
        private readonly IUnitOfWork _unitOfWork;

        public ClearSessionsOnDashboardShareDisabled(IDashboardService dashboardService, IUnitOfWork unitOfWork)
        {
            _dashboardService = dashboardService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Only the dashboard id from the event is used, and clearing must come before SaveChanges
        /// for the removal to be committed.
        /// </summary>
        public void Handle(DashboardShareDisabled domainEvent)
        {
            _dashboardService.ClearAllSharedDashboardSessions(domainEvent.DashboardId);
            _unitOfWork.SaveChanges();
        }
    }
}
