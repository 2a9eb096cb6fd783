/*
 * Describes a change to a websites ranking widget: group id, group type and website category, all
 * held as strings. NeedsUpdate reports any change, and Type names WebsitesVisitsRankingWidget.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class WebsitesRankingWidgetUpdater : BaseWidgetUpdater
    {
        public WebsitesRankingWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }
        public PropertyUpdater<string> WebsiteCategory { get; set; }

        /// <summary>
        /// Website category is read first, and once any updater reports a change the rest are
        /// skipped.
        /// </summary>
        protected override bool NeedsUpdate =>
            WebsiteCategory.NeedsUpdate ||
            GroupId.NeedsUpdate ||
            GroupType.NeedsUpdate;

        public override Type Type => typeof(WebsitesVisitsRankingWidget);
    }
}
