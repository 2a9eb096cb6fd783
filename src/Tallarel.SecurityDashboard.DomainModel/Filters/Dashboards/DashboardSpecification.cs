/*
 * Turns dashboard search settings into a lazy sequence of filters for Dashboard queries.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.DomainModel.Filters.Dashboards
{
    /// <summary>
    /// resolves conditions for dashboard
    /// </summary>
    public class DashboardSpecification : ISpecification<Dashboard.Dashboard>
    {
        public TextSearchSettings<DashboardTextSearchSpecification> Search { get; set; }

        /// <summary>
        /// Yields one DashboardTextSearchFilter when Search is set. When Search is null the
        /// sequence is empty.
        /// </summary>
        public IEnumerable<IFilter<Dashboard.Dashboard>> AsEnumerableFilters()
        {           
            if (Search != null)
            {
                yield return new DashboardTextSearchFilter(Search);
            }
        }
        }
}
