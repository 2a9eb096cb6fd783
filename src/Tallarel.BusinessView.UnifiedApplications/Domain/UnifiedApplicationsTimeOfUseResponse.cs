/*
 * Holds one application's total time together with its per-user usages.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsTimeOfUseResponse
    {
        /// <summary>
        /// UsersWithException starts as an empty list, so callers can add entries or enumerate it
        /// without a null check.
        /// </summary>
        public UnifiedApplicationsTimeOfUseResponse()
        {
            UsersWithException = new List<UnifiedApplicationsTimeOfUseUser>();
        }

        public UnifiedApplication Application { get; set; }

        public int TotalTime { get; set; }

        public List<UnifiedApplicationsTimeOfUseUser> UsersWithException { get; set; }
    }
}
