/*
 * Request criteria for time spent: a group, a productivity level and a required date range, unlike
 * the nullable bounds in UnifiedApplicationsTimeOfUse.
 */
using System;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsTimeSpent
    {
        public DateTime From { get; set; }

        public int GroupId { get; set; }

        public ProductivityLevel ProductivityLevel { get; set; }

        public DateTime To { get; set; }
    }
}
