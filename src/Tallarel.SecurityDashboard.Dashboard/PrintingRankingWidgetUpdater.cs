/*
 * Describes changes to a PrintingRankingWidget's group selection, given as GroupId and GroupType
 * strings. NeedsUpdate is true when either has a pending change. It matches
 * NetworkUsageRankingWidgetUpdater except that it has no sorting column.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class PrintingRankingWidgetUpdater : BaseWidgetUpdater
    {
        public PrintingRankingWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }
        protected override bool NeedsUpdate => GroupId.NeedsUpdate || GroupType.NeedsUpdate;

        public override Type Type
        {
            get { return typeof(PrintingRankingWidget); }
        }
    }
}
