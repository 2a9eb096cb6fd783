/*
 * Builds the domain widget for a creation request by dispatching on the request's Type string.
 * Each case downcasts the incoming NewWidget to the request subtype for that widget kind and asks
 * the converter facade to map it to the matching domain widget class. The facade does the field
 * mapping, while this class only picks the source and target pair and returns the facade's result
 * unchanged. The aliases below shorten the rest and domain namespaces that the cases span.
 */
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.nVision.Web.RestApi.Converters;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    using Dashboard = Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using RestNetwork = Tallarel.SecurityDashboard.RestModels.Widget.Network;
    using RestUsers = Tallarel.SecurityDashboard.RestModels.Widget.Users;
    using RestInventory = Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
    using RestHelpdesk = Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
    using RestDataGuard = Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
    using RestSmartTime = Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;

    /// <summary>
    /// Implements the general NewWidget-to-Widget conversion, so callers receive a concrete widget
    /// subclass typed as the base Dashboard.Widget.
    /// </summary>
    internal class NewWidgetConverter : IRestModelConverter<NewWidget, Dashboard.Widget>
    {
        /// <summary>
        /// The facade is the only dependency, and every case delegates to it.
        /// </summary>
        private readonly IConverterFacade _converterFacade;

        public NewWidgetConverter(IConverterFacade converterFacade)
        {
            _converterFacade = converterFacade;
        }

        /// <summary>
        /// The Type string and the runtime type must agree. For example, a request whose Type is
        /// CounterWidget but whose object is not a NewCounterWidget fails the cast with
        /// InvalidCastException before the facade is reached.
        /// </summary>
        public Dashboard.Widget Convert(NewWidget restModel)
        {
            // Matching on the string is exact and case-sensitive, so counterwidget matches
            // nothing. A null Type also matches no case and falls through to default.
            switch (restModel.Type)
            {
                // The first five cases map network widgets from the rest Network namespace into
                // Dashboard.Network.
                case "CounterWidget":
                    return _converterFacade.Convert<RestNetwork.NewCounterWidget, Dashboard.Network.CounterWidget>((RestNetwork.NewCounterWidget)restModel);
                case "EventsViewerWidget":
                    return _converterFacade.Convert<RestNetwork.NewEventsViewerWidget, Dashboard.Network.EventsViewerWidget>((RestNetwork.NewEventsViewerWidget)restModel);
                case "RecentlyDetectedDevicesWidget":
                    return _converterFacade.Convert<RestNetwork.NewRecentlyDetectedDevicesWidget, Dashboard.Network.RecentlyDetectedDevicesWidget>((RestNetwork.NewRecentlyDetectedDevicesWidget)restModel);
                case "ServiceResponseTimeWidget":
                    return _converterFacade.Convert<RestNetwork.NewServiceResponseTimeWidget, Dashboard.Network.ServiceResponseTimeWidget>((RestNetwork.NewServiceResponseTimeWidget)restModel);
                case "MapWidget":
                    return _converterFacade.Convert<RestNetwork.NewMapWidget, Dashboard.Network.MapWidget>((RestNetwork.NewMapWidget)restModel);
                // Users widgets are split. This case and the five ranking cases from
                // ApplicationsUsageByActivityTimeRankingWidget to WebsitesVisitsRankingWidget all
                // map into Dashboard.Users.
                case "ViolationRegistryWidget":
                    return _converterFacade.Convert<RestUsers.NewViolationRegistryWidget, Dashboard.Users.ViolationRegistryWidget>((RestUsers.NewViolationRegistryWidget)restModel);
                // These three inventory change widgets map from RestInventory into
                // Dashboard.Inventory.
                case "HardwareConfigurationChangesWidget":
                    return _converterFacade.Convert<RestInventory.NewHardwareConfigurationChangesWidget, Dashboard.Inventory.HardwareConfigurationChangesWidget>((RestInventory.NewHardwareConfigurationChangesWidget)restModel);
                case "ResourcesChangesWidget":
                    return _converterFacade.Convert<RestInventory.NewResourcesChangesWidget, Dashboard.Inventory.ResourcesChangesWidget>((RestInventory.NewResourcesChangesWidget)restModel);
                case "SoftwareConfigurationChangesWidget":
                    return _converterFacade.Convert<RestInventory.NewSoftwareConfigurationChangesWidget, Dashboard.Inventory.SoftwareConfigurationChangesWidget>((RestInventory.NewSoftwareConfigurationChangesWidget)restModel);
                case "ApplicationsUsageByActivityTimeRankingWidget":
                    return _converterFacade.Convert<RestUsers.NewApplicationsUsageByActivityTimeRankingWidget, Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget>((RestUsers.NewApplicationsUsageByActivityTimeRankingWidget)restModel);
                case "ApplicationsUsageByTotalTimeRankingWidget":
                    return _converterFacade.Convert<RestUsers.NewApplicationsUsageByTotalTimeRankingWidget, Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget>((RestUsers.NewApplicationsUsageByTotalTimeRankingWidget)restModel);
                case "NetworkUsageRankingWidget":
                    return _converterFacade.Convert<RestUsers.NewNetworkUsageRankingWidget, Dashboard.Users.NetworkUsageRankingWidget>((RestUsers.NewNetworkUsageRankingWidget)restModel);
                case "PrintingRankingWidget":
                    return _converterFacade.Convert<RestUsers.NewPrintingRankingWidget, Dashboard.Users.PrintingRankingWidget>((RestUsers.NewPrintingRankingWidget)restModel);
                case "WebsitesVisitsRankingWidget":
                    return _converterFacade.Convert<RestUsers.NewWebsitesVisitsRankingWidget, Dashboard.Users.WebsitesVisitsRankingWidget>((RestUsers.NewWebsitesVisitsRankingWidget)restModel);
                // These three cases cover helpdesk ticket widgets; two more helpdesk cases appear
                // at the end of the switch.
                case "NewestTicketsWidget":
                    return _converterFacade.Convert<RestHelpdesk.NewNewestTicketsWidget, Dashboard.Helpdesk.NewestTicketsWidget>((RestHelpdesk.NewNewestTicketsWidget)restModel);
                case "OldestTicketsWidget":
                    return _converterFacade.Convert<RestHelpdesk.NewOldestTicketsWidget, Dashboard.Helpdesk.OldestTicketsWidget>((RestHelpdesk.NewOldestTicketsWidget)restModel);
                case "UnclosedTicketsStatisticsWidget":
                    return _converterFacade.Convert<RestHelpdesk.NewUnclosedTicketsStatisticsWidget, Dashboard.Helpdesk.UnclosedTicketsStatisticsWidget>((RestHelpdesk.NewUnclosedTicketsStatisticsWidget)restModel);
                // The five DataGuard cases cover device, file operation, firewall, BitLocker and
                // antivirus widgets.
                case "RecentlyConnectedDevicesWidget":
                    return _converterFacade.Convert<RestDataGuard.NewRecentlyConnectedDevicesWidget, Dashboard.DataGuard.RecentlyConnectedDevicesWidget>((RestDataGuard.NewRecentlyConnectedDevicesWidget)restModel);
                case "RecentFileOperationsWidget":
                    return _converterFacade.Convert<RestDataGuard.NewRecentFileOperationsWidget, Dashboard.DataGuard.RecentFileOperationsWidget>((RestDataGuard.NewRecentFileOperationsWidget)restModel);
                case "FirewallWidget":
                    return _converterFacade.Convert<RestDataGuard.NewFirewallWidget, Dashboard.DataGuard.FirewallWidget>((RestDataGuard.NewFirewallWidget)restModel);
                case "BitLockerWidget":
                    return _converterFacade.Convert<RestDataGuard.NewBitLockerWidget, Dashboard.DataGuard.BitLockerWidget>((RestDataGuard.NewBitLockerWidget)restModel);
                case "AntivirusWidget":
                    return _converterFacade.Convert<RestDataGuard.NewAntivirusWidget, Dashboard.DataGuard.AntivirusWidget>((RestDataGuard.NewAntivirusWidget)restModel);
                // The two SmartTime ranking widgets map into Dashboard.SmartTime.
                case "ProductivityRankingWidget":
                    return _converterFacade.Convert<RestSmartTime.NewProductivityRankingWidget, Dashboard.SmartTime.ProductivityRankingWidget>((RestSmartTime.NewProductivityRankingWidget)restModel);
                case "UnproductiveTimeRankingWidget":
                    return _converterFacade.Convert<RestSmartTime.NewUnproductiveTimeRankingWidget, Dashboard.SmartTime.UnproductiveTimeRankingWidget>((RestSmartTime.NewUnproductiveTimeRankingWidget)restModel);
                // Unlike the other cases, the rest types for these two helpdesk widgets sit one
                // level deeper, under RestHelpdesk.UpcomingSLAMetricWarningsWidget and
                // RestHelpdesk.LatestTicketsWithExceedMetric. Their domain types stay directly in
                // Dashboard.Helpdesk.
                case "UpcomingSLAMetricWarningsWidget":
                    return _converterFacade.Convert<RestHelpdesk.UpcomingSLAMetricWarningsWidget.NewUpcomingSLAMetricWarningsWidget, Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget>((RestHelpdesk.UpcomingSLAMetricWarningsWidget.NewUpcomingSLAMetricWarningsWidget)restModel);
                case "LatestTicketsWithExceedMetricWidget":
                    return _converterFacade.Convert<RestHelpdesk.LatestTicketsWithExceedMetric.NewLatestTicketsWithExceedMetricWidget, Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget>((RestHelpdesk.LatestTicketsWithExceedMetric.NewLatestTicketsWithExceedMetricWidget)restModel);
                // Any Type with no case here, including null or a casing variant, throws
                // ArgumentOutOfRangeException with no parameter name. Such a type cannot be
                // converted even if its request subtype and domain class exist.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
