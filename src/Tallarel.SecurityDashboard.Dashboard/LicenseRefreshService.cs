/*
 * Re-applies license limits to dashboards and commits the result. LicenseChanged sets Locked flags
 * on loaded entities and triggers events, and SaveChanges on the unit of work then persists those
 * flags, so the two calls must stay in this order.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class LicenseRefreshService : ILicenseRefreshService
    {
        private readonly IDashboardService _dashboardService;
        private readonly IUnitOfWork _unitOfWork;

        public LicenseRefreshService(IDashboardService dashboardService, IUnitOfWork unitOfWork)
        {
            _dashboardService = dashboardService;
            _unitOfWork = unitOfWork;
        }

        public void Refresh()
        {
            _dashboardService.LicenseChanged();
            _unitOfWork.SaveChanges();
        }
    }
}
