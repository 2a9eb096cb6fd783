/*
 * Collects pending changes to a widget that ranks application usage by activity time. The changes
 * are the application category, group id and group type, each held in a string PropertyUpdater,
 * plus the inherited label change.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class ApplicationsUsageByActivityTimeRankingWidgetUpdater : BaseWidgetUpdater
    {
        public ApplicationsUsageByActivityTimeRankingWidgetUpdater(Guid id, string newLabel, string oldLabel) :
            base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<string> ApplicationCategory { get; set; }

        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }

        /// <summary>
        /// True when any of the three properties changed; all three must be assigned before this is
        /// read, or the access throws.
        /// </summary>
        protected override bool NeedsUpdate =>
            ApplicationCategory.NeedsUpdate ||
            GroupId.NeedsUpdate ||
            GroupType.NeedsUpdate;

        public override Type Type => typeof(ApplicationsUsageByActivityTimeRankingWidget);
    }
}
