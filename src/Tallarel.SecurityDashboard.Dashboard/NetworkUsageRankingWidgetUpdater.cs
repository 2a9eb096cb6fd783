/*
 * Describes changes to a NetworkUsageRankingWidget: the group it ranks, given as GroupId and
 * GroupType strings, and the column it sorts by.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class NetworkUsageRankingWidgetUpdater : BaseWidgetUpdater
    {
        public NetworkUsageRankingWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }
        protected override bool NeedsUpdate => GroupId.NeedsUpdate || GroupType.NeedsUpdate || SortingColumn.NeedsUpdate;

        /// <summary>
        /// Declared after NeedsUpdate but part of its check, so a change to the sort column alone
        /// still counts as an update.
        /// </summary>
        public PropertyUpdater<SortingColumn> SortingColumn { get; set; }

        public override Type Type
        {
            get { return typeof(NetworkUsageRankingWidget); }
        }
    }
}
