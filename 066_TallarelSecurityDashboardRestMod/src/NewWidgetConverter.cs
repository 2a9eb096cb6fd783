using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.nVision.Web.RestApi.Converters;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    using Dashboard = Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Network = Tallarel.SecurityDashboard.RestModels.Widget.Network;
    using Users = Tallarel.SecurityDashboard.RestModels.Widget.Users;
    using Inventory = Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
    using Helpdesk = Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
    using DataGuard = Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
    using SmartTime = Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;

    /// <summary>
    /// Turns a NewWidget request into the domain widget named by its Type string, handing the field
    /// mapping to the converter facade.
    /// </summary>
    internal class NewWidgetConverter : IRestModelConverter<NewWidget, Dashboard.Widget>
    {
        private readonly IConverterFacade _converterFacade;

        public NewWidgetConverter(IConverterFacade converterFacade)
        {
            _converterFacade = converterFacade;
        }

        /// <summary>
        /// Type is matched as an exact, case-sensitive string. Each case casts restModel to the
        /// matching request subclass, so a Type that names a different class than the object's real
        /// runtime type throws InvalidCastException instead of converting.
        /// </summary>
        public Dashboard.Widget Convert(NewWidget restModel)
        {
            switch (restModel.Type)
            {
                // The Network widgets come first. Each case pairs a Network request class with the
                // domain widget of the same name, and the facade must have a converter registered
                // for that exact pair.
                case "CounterWidget":
                    return _converterFacade.Convert<Network.NewCounterWidget, Dashboard.Network.CounterWidget>((Network.NewCounterWidget)restModel);
                case "EventsViewerWidget":
                    return _converterFacade.Convert<Network.NewEventsViewerWidget, Dashboard.Network.EventsViewerWidget>((Network.NewEventsViewerWidget)restModel);
                case "RecentlyDetectedDevicesWidget":
                    return _converterFacade.Convert<Network.NewRecentlyDetectedDevicesWidget, Dashboard.Network.RecentlyDetectedDevicesWidget>((Network.NewRecentlyDetectedDevicesWidget)restModel);
                case "ServiceResponseTimeWidget":
                    return _converterFacade.Convert<Network.NewServiceResponseTimeWidget, Dashboard.Network.ServiceResponseTimeWidget>((Network.NewServiceResponseTimeWidget)restModel);
                case "MapWidget":
                    return _converterFacade.Convert<Network.NewMapWidget, Dashboard.Network.MapWidget>((Network.NewMapWidget)restModel);
                // The Users and Inventory cases are interleaved, so the grouping follows no fixed
                // order; keep each new case next to its domain namespace when adding one.
                case "ViolationRegistryWidget":
                    return _converterFacade.Convert<Users.NewViolationRegistryWidget, Dashboard.Users.ViolationRegistryWidget>((Users.NewViolationRegistryWidget)restModel);
                case "HardwareConfigurationChangesWidget":
                    return _converterFacade.Convert<Inventory.NewHardwareConfigurationChangesWidget, Dashboard.Inventory.HardwareConfigurationChangesWidget>((Inventory.NewHardwareConfigurationChangesWidget)restModel);
                case "ResourcesChangesWidget":
                    return _converterFacade.Convert<Inventory.NewResourcesChangesWidget, Dashboard.Inventory.ResourcesChangesWidget>((Inventory.NewResourcesChangesWidget)restModel);
                case "SoftwareConfigurationChangesWidget":
                    return _converterFacade.Convert<Inventory.NewSoftwareConfigurationChangesWidget, Dashboard.Inventory.SoftwareConfigurationChangesWidget>((Inventory.NewSoftwareConfigurationChangesWidget)restModel);
                case "ApplicationsUsageByActivityTimeRankingWidget":
                    return _converterFacade.Convert<Users.NewApplicationsUsageByActivityTimeRankingWidget, Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget>((Users.NewApplicationsUsageByActivityTimeRankingWidget)restModel);
                case "ApplicationsUsageByTotalTimeRankingWidget":
                    return _converterFacade.Convert<Users.NewApplicationsUsageByTotalTimeRankingWidget, Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget>((Users.NewApplicationsUsageByTotalTimeRankingWidget)restModel);
                case "NetworkUsageRankingWidget":
                    return _converterFacade.Convert<Users.NewNetworkUsageRankingWidget, Dashboard.Users.NetworkUsageRankingWidget>((Users.NewNetworkUsageRankingWidget)restModel);
                case "PrintingRankingWidget":
                    return _converterFacade.Convert<Users.NewPrintingRankingWidget, Dashboard.Users.PrintingRankingWidget>((Users.NewPrintingRankingWidget)restModel);
                case "WebsitesVisitsRankingWidget":
                    return _converterFacade.Convert<Users.NewWebsitesVisitsRankingWidget, Dashboard.Users.WebsitesVisitsRankingWidget>((Users.NewWebsitesVisitsRankingWidget)restModel);
                case "NewestTicketsWidget":
                    return _converterFacade.Convert<Helpdesk.NewNewestTicketsWidget, Dashboard.Helpdesk.NewestTicketsWidget>((Helpdesk.NewNewestTicketsWidget)restModel);
                case "OldestTicketsWidget":
                    return _converterFacade.Convert<Helpdesk.NewOldestTicketsWidget, Dashboard.Helpdesk.OldestTicketsWidget>((Helpdesk.NewOldestTicketsWidget)restModel);
                case "UnclosedTicketsStatisticsWidget":
                    return _converterFacade.Convert<Helpdesk.NewUnclosedTicketsStatisticsWidget, Dashboard.Helpdesk.UnclosedTicketsStatisticsWidget>((Helpdesk.NewUnclosedTicketsStatisticsWidget)restModel);
                case "RecentlyConnectedDevicesWidget":
                    return _converterFacade.Convert<DataGuard.NewRecentlyConnectedDevicesWidget, Dashboard.DataGuard.RecentlyConnectedDevicesWidget>((DataGuard.NewRecentlyConnectedDevicesWidget)restModel);
                case "RecentFileOperationsWidget":
                    return _converterFacade.Convert<DataGuard.NewRecentFileOperationsWidget, Dashboard.DataGuard.RecentFileOperationsWidget>((DataGuard.NewRecentFileOperationsWidget)restModel);
                case "FirewallWidget":
                    return _converterFacade.Convert<DataGuard.NewFirewallWidget, Dashboard.DataGuard.FirewallWidget>((DataGuard.NewFirewallWidget)restModel);
                case "BitLockerWidget":
                    return _converterFacade.Convert<DataGuard.NewBitLockerWidget, Dashboard.DataGuard.BitLockerWidget>((DataGuard.NewBitLockerWidget)restModel);
                case "AntivirusWidget":
                    return _converterFacade.Convert<DataGuard.NewAntivirusWidget, Dashboard.DataGuard.AntivirusWidget>((DataGuard.NewAntivirusWidget)restModel);
                case "ProductivityRankingWidget":
                    return _converterFacade.Convert<SmartTime.NewProductivityRankingWidget, Dashboard.SmartTime.ProductivityRankingWidget>((SmartTime.NewProductivityRankingWidget)restModel);
                case "UnproductiveTimeRankingWidget":
                    return _converterFacade.Convert<SmartTime.NewUnproductiveTimeRankingWidget, Dashboard.SmartTime.UnproductiveTimeRankingWidget>((SmartTime.NewUnproductiveTimeRankingWidget)restModel);
                // These two request classes sit one namespace level deeper than the other Helpdesk
                // requests, so their casts use that longer path.
                case "UpcomingSLAMetricWarningsWidget":
                    return _converterFacade.Convert<Helpdesk.UpcomingSLAMetricWarningsWidget.NewUpcomingSLAMetricWarningsWidget, Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget>((Helpdesk.UpcomingSLAMetricWarningsWidget.NewUpcomingSLAMetricWarningsWidget)restModel);
                case "LatestTicketsWithExceedMetricWidget":
                    return _converterFacade.Convert<Helpdesk.LatestTicketsWithExceedMetric.NewLatestTicketsWithExceedMetricWidget, Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget>((Helpdesk.LatestTicketsWithExceedMetric.NewLatestTicketsWithExceedMetricWidget)restModel);
                // Any Type not listed here, null included, throws ArgumentOutOfRangeException with
                // no message. Adding a widget kind needs a new case here, a request class and a
                // facade converter.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
