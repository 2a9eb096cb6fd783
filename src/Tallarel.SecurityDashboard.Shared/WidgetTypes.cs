/*
 * Holds the widget type names as string constants. Each value equals its constant's name without
 * the Type suffix; for example, CounterWidgetType is "CounterWidget". Because these are const,
 * their values are copied into each compiled caller, so changing a value only takes effect in
 * assemblies that are rebuilt afterwards.
 */
namespace Tallarel.SecurityDashboard.Shared
{
    public static class WidgetTypes
    {
        /// <summary>
        /// Ordinal string equality is case-sensitive, so under it "counterwidget" would not match
        /// this value.
        /// </summary>
        public const string CounterWidgetType = "CounterWidget";

        public const string EventsViewerWidgetType = "EventsViewerWidget";

        public const string RecentlyDetectedDevicesWidgetType = "RecentlyDetectedDevicesWidget";

        public const string ServiceResponseTimeWidgetType = "ServiceResponseTimeWidget";

        public const string MapWidgetType = "MapWidget";

        public const string HardwareConfigurationChangesWidgetType = "HardwareConfigurationChangesWidget";

        public const string ResourcesChangesWidgetType = "ResourcesChangesWidget";

        public const string SoftwareConfigurationChangesWidgetType = "SoftwareConfigurationChangesWidget";

        /// <summary>
        /// This value and the next differ only in ActivityTime versus TotalTime.
        /// </summary>
        public const string ApplicationsUsageByActivityTimeRankingWidgetType = "ApplicationsUsageByActivityTimeRankingWidget";

        public const string ApplicationsUsageByTotalTimeRankingWidgetType = "ApplicationsUsageByTotalTimeRankingWidget";

        public const string NetworkUsageRankingWidgetType = "NetworkUsageRankingWidget";

        public const string PrintingRankingWidgetType = "PrintingRankingWidget";

        public const string WebsitesVisitsRankingWidgetType = "WebsitesVisitsRankingWidget";

        public const string ViolationRegistryWidgetType = "ViolationRegistryWidget";

        public const string NewestTicketsWidgetType = "NewestTicketsWidget";

        public const string OldestTicketsWidgetType = "OldestTicketsWidget";

        public const string UnclosedTicketsStatisticsWidgetType = "UnclosedTicketsStatisticsWidget";

        public const string UpcomingSLAMetricWarningsWidgetType = "UpcomingSLAMetricWarningsWidget";

        public const string LatestTicketsWithExceedMetricWidgetType = "LatestTicketsWithExceedMetricWidget";

        public const string RecentlyConnectedDevicesWidgetType = "RecentlyConnectedDevicesWidget";

        public const string RecentFileOperationsWidgetType = "RecentFileOperationsWidget";

        public const string FirewallWidgetType = "FirewallWidget";

        public const string AntivirusWidgetType = "AntivirusWidget";

        public const string BitLockerWidgetType = "BitLockerWidget";

        public const string ProductivityRankingWidgetType = "ProductivityRankingWidget";
        /// <summary>
        /// This value also drops the Type suffix, giving "UnproductiveTimeRankingWidget".
        /// </summary>
        public const string UnproductiveTimeRankingWidgetType = "UnproductiveTimeRankingWidget";
    }
}
