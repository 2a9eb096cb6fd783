/*
 * Describes a change to an unclosed tickets statistics widget: the statistic type, category filter
 * and category id list, which NeedsUpdate combines. The Type it reports is
 * UnclosedTicketsStatisticsWidget.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class UpdateUnclosedTicketsStatisticsWidgetUpdater : BaseWidgetUpdater
    {
        public UpdateUnclosedTicketsStatisticsWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<CategoryFilter> CategoryFilter { get; set; }
        /// <summary>
        /// PropertyUpdater decides whether a replaced array counts as a change; this class only
        /// reads its flag.
        /// </summary>
        public PropertyUpdater<Guid[]> CategoryIds { get; set; }
        public PropertyUpdater<UnclosedTicketsStatisticType> StatisticType { get; set; }

        protected override bool NeedsUpdate =>
            StatisticType.NeedsUpdate ||
            CategoryFilter.NeedsUpdate ||
            CategoryIds.NeedsUpdate;

        public override Type Type => typeof(UnclosedTicketsStatisticsWidget);
    }
}
