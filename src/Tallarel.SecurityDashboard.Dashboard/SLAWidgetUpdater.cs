/*
 * Gives the two SLA ticket widget updaters a shared abstract base. It holds the time resolve type
 * and date-time column mode settings, and NeedsUpdate is true when either of them changed.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.Shared.Helpdesk;
using Tallarel.Vision.Web.PropertyUpdater;
using System;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public abstract class SlaWidgetUpdater : BaseWidgetUpdater
    {
        public PropertyUpdater<TimeResolveTypeRequestParam> TimeResolveType { get; set; }
        public PropertyUpdater<DataTimeColumnModeParam> DataTimeColumnMode { get; set; }

        /// <summary>
        /// Fixed to LatestTicketsWithExceedMetricWidget. Neither subclass overrides it, so
        /// UpcomingSLAMetricWarningsWidgetUpdater reports this same type.
        /// </summary>
        public override Type Type => typeof(LatestTicketsWithExceedMetricWidget);

        public SlaWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        protected override bool NeedsUpdate =>
            TimeResolveType.NeedsUpdate ||
            DataTimeColumnMode.NeedsUpdate;
    }

    /// <summary>
    /// Only forwards the constructor arguments to SlaWidgetUpdater.
    /// </summary>
    public class LatestTicketsWithExceedMetricWidgetUpdater : SlaWidgetUpdater
    {
        public LatestTicketsWithExceedMetricWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }
    }

    /// <summary>
    /// Adds no members of its own; its settings, NeedsUpdate and Type all come from
    /// SlaWidgetUpdater.
    /// </summary>
    public class UpcomingSLAMetricWarningsWidgetUpdater : SlaWidgetUpdater
    {
        public UpcomingSLAMetricWarningsWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }
    }
}
