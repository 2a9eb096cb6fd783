/*
 * Criteria naming one application and one group, with optional From and To bounds.
 */
using System;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsTimeOfUse
    {
        public DateTime? From { get; set; }

        public int GroupId { get; set; }

        public int Id { get; set; }

        public DateTime? To { get; set; }
    }
}
