/*
 * Describes a change to an unproductive time ranking widget, whose single setting is an optional
 * group id. NeedsUpdate is that updater's flag.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class UnproductiveTimeRankingWidgetUpdater : BaseWidgetUpdater
    {
        public UnproductiveTimeRankingWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int?> GroupId { get; set; }

        /// <summary>
        /// Throws if GroupId was never assigned.
        /// </summary>
        protected override bool NeedsUpdate => GroupId.NeedsUpdate;

        public override Type Type => typeof(UnproductiveTimeRankingWidget);
    }
}
