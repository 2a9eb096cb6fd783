/*
 * Validates a new-dashboard request and builds a dashboard domain object from its name. The name
 * must be non-empty and must not match the name of any dashboard in the repository that isn't
 * marked deleted.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.RestModels.Dashboard;

namespace Tallarel.SecurityDashboard.RestModelConverters.Dashboards
{
    internal class NewDashboardConverter : IRestModelConverter<NewDashboard, DomainModel.Dashboard.Dashboard>
    {
        private readonly IDashboardRepository _dashboardRepository;

        public NewDashboardConverter(IDashboardRepository dashboardRepository)
        {
            _dashboardRepository = dashboardRepository;
        }

        public DomainModel.Dashboard.Dashboard Convert(NewDashboard restModel)
        {
            Require.IsTrue(
                !string.IsNullOrEmpty(restModel.Name),
                () => new ArgumentException<NewDashboard>("Name can't be empty!")
            );
            // Deleted dashboards are ignored, so a name freed by deletion can be reused. Names are
            // compared with ==, so case must match exactly.
            Require.IsFalse(
                _dashboardRepository.GetAll().Any(d => !d.Deleted && d.Name == restModel.Name),
                () => new ArgumentException<NewDashboard>("Dashboard name must be unique!")
            );

            return new DomainModel.Dashboard.Dashboard(restModel.Name);
        }
    }
}
