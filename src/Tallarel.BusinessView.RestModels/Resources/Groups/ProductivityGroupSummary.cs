/*
 * Pairs a SupervisorUserRest user with a ProductivityGroupSummaryViewModel holding productive,
 * away, activity and work times plus an index.
 */
using Tallarel.BusinessView.Domain.Model.Users.Rest;
using Tallarel.BusinessView.RestModels.Resources.Productivity;

namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    public class ProductivityGroupSummary
    {
        public ProductivityGroupSummaryViewModel Productivity { get; set; }

        public SupervisorUserRest User { get; set; }
    }
}
