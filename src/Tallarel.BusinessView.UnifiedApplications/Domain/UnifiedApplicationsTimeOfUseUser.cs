/*
 * Pairs a user with their activity time and a flag saying whether they are an exception.
 */
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsTimeOfUseUser
    {
        public int ActivityTime { get; set; }

        public bool IsException { get; set; }

        public User User { get; set; }
    }
}
