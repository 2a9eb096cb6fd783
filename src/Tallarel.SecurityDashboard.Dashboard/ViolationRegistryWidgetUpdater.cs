/*
 * Describes a change to a violation registry widget's group filter, held as string group id and
 * group type updaters. NeedsUpdate is true when either changed.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class ViolationRegistryWidgetUpdater : BaseWidgetUpdater
    {
        public ViolationRegistryWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }

        /// <summary>
        /// Both updaters must be non-null when this is read.
        /// </summary>
        protected override bool NeedsUpdate =>
            GroupId.NeedsUpdate ||
            GroupType.NeedsUpdate;

        public override Type Type => typeof(ViolationRegistryWidget);
    }
}
