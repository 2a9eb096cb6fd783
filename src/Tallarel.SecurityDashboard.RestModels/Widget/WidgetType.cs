/*
 * Gives each REST widget kind a constant equal to the matching identifier in the shared
 * WidgetTypes class. The REST models and the shared code therefore compare one and the same string
 * for each kind. Adding a kind means adding the shared identifier first and then its alias here.
 */
using Tallarel.SecurityDashboard.Shared;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    /// <summary>
    /// The widget kinds by the names the REST models carry in their type field; the values are
    /// the shared WidgetTypes identifiers.
    /// </summary>
    public static class WidgetType
    {
        /// <summary>
        /// These are const, so each value is copied into this assembly at compile time. A change to
        /// a WidgetTypes value takes effect here only after this assembly is rebuilt.
        /// </summary>
        public const string CounterWidget = WidgetTypes.CounterWidgetType;
        public const string EventsViewerWidget = WidgetTypes.EventsViewerWidgetType;
        public const string RecentlyDetectedDevicesWidget = WidgetTypes.RecentlyDetectedDevicesWidgetType;
        public const string ServiceResponseTimeWidget = WidgetTypes.ServiceResponseTimeWidgetType;
        public const string MapWidget = WidgetTypes.MapWidgetType;
        public const string HardwareConfigurationChangesWidget = WidgetTypes.HardwareConfigurationChangesWidgetType;
        public const string ResourcesChangesWidget = WidgetTypes.ResourcesChangesWidgetType;
        public const string SoftwareConfigurationChangesWidget = WidgetTypes.SoftwareConfigurationChangesWidgetType;
        /// <summary>
        /// Each ranking kind has its own shared identifier, so two rankings over similar data still
        /// carry different type strings.
        /// </summary>
        public const string ApplicationsUsageByActivityTimeRankingWidget = WidgetTypes.ApplicationsUsageByActivityTimeRankingWidgetType;
        public const string ApplicationsUsageByTotalTimeRankingWidget = WidgetTypes.ApplicationsUsageByTotalTimeRankingWidgetType;
        public const string NetworkUsageRankingWidget = WidgetTypes.NetworkUsageRankingWidgetType;
        public const string PrintingRankingWidget = WidgetTypes.PrintingRankingWidgetType;
        public const string WebsitesVisitsRankingWidget = WidgetTypes.WebsitesVisitsRankingWidgetType;
        public const string ViolationRegistryWidget = WidgetTypes.ViolationRegistryWidgetType;
        /// <summary>
        /// The ticket and SLA kinds use the same scheme as the others. Only the shared value
        /// matters, not their place in this list.
        /// </summary>
        public const string NewestTicketsWidget = WidgetTypes.NewestTicketsWidgetType;
        public const string OldestTicketsWidget = WidgetTypes.OldestTicketsWidgetType;
        public const string UnclosedTicketsStatisticsWidget = WidgetTypes.UnclosedTicketsStatisticsWidgetType;
        public const string UpcomingSLAMetricWarningsWidget = WidgetTypes.UpcomingSLAMetricWarningsWidgetType;
        public const string LatestTicketsWithExceedMetricWidget = WidgetTypes.LatestTicketsWithExceedMetricWidgetType;
        public const string RecentlyConnectedDevicesWidget = WidgetTypes.RecentlyConnectedDevicesWidgetType;
        public const string RecentFileOperationsWidget = WidgetTypes.RecentFileOperationsWidgetType;
        /// <summary>
        /// The firewall, antivirus and BitLocker kinds each map to a separate identifier, so none
        /// of them can be mistaken for another.
        /// </summary>
        public const string FirewallWidget = WidgetTypes.FirewallWidgetType;
        public const string AntivirusWidget = WidgetTypes.AntivirusWidgetType;
        public const string BitLockerWidget = WidgetTypes.BitLockerWidgetType;
        /// <summary>
        /// Declaration order has no effect on the values. These two rankings could sit anywhere in
        /// the class without changing what the REST models carry.
        /// </summary>
        public const string ProductivityRankingWidget = WidgetTypes.ProductivityRankingWidgetType;
        public const string UnproductiveTimeRankingWidget = WidgetTypes.UnproductiveTimeRankingWidgetType;
    }
}
