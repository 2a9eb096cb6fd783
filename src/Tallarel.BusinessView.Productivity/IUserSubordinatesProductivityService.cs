using System.Collections.Generic;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Managers, team leaders can get productivity report for their subordinates. This service allows creating such reports.
    /// </summary>
    public interface IUserSubordinatesProductivityService
    {
        /// <summary>
        /// idUserSupervisor picks the manager whose subordinates are reported.
        /// </summary>
        Task<IList<UserProductivitySummary>> GetSubordinatesProductivity(
            int idUserSupervisor, System.DateTimeOffset @from, System.DateTimeOffset to,
            IEnumerable<IFilter<UserProductivitySummary>> filters, IOrder<UserProductivitySummary> order);

        /// <summary>
        /// Gives one summary for all subordinates together, not one per user.
        /// </summary>
        Task<ProductivitySummary> GetSubordinatesProductivitySummary(
            int idUserSupervisor, System.DateTimeOffset @from, System.DateTimeOffset to);
    }
}
