/*
 * Turns a generic widget update request into a widget updater. It reads the request's Type string,
 * casts the request to the matching concrete update model, and hands that model and the widget's
 * Guid key to the converter facade. The facade is called with the concrete model type as its first
 * type argument, which lines up with per-type converters such as the Users ranking converters.
 * Each of those implements IRestUpdateModelConverter for one concrete update model. The Type
 * string and the runtime class of the request must agree, because the cast happens after the
 * string match. Supporting a new widget kind needs both a new case here and a converter for its
 * model.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric;
using Tallarel.SecurityDashboard.Dashboard;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    /// <summary>
    /// Entry converter for updates whose body is only known as the UpdateWidget base; it keeps no
    /// per-request state, only the facade reference.
    /// </summary>
    internal class UpdateWidgetConverter : IRestUpdateModelConverter<UpdateWidget, BaseWidgetUpdater, Guid>
    {
        /// <summary>
        /// Routes each concrete update model to its own converter; set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly IUpdateConverterFacade _converterFacade;

        /// <summary>
        /// The facade is taken as given with no null check here, so a missing facade surfaces only
        /// on the first Convert call.
        /// </summary>
        public UpdateWidgetConverter(IUpdateConverterFacade converterFacade)
        {
            _converterFacade = converterFacade;
        }

        /// <summary>
        /// pkey is the Guid of the widget being updated and passes through unchanged to whichever
        /// converter handles the concrete type. A null restModel fails on the Type read before any
        /// case is tried.
        /// </summary>
        public BaseWidgetUpdater Convert(Guid pkey, UpdateWidget restModel)
        {
            // The match is an exact, case-sensitive string comparison, so "counterwidget" or a
            // Type with trailing spaces falls through to the default branch.
            switch (restModel.Type)
            {
                case "CounterWidget":
                    // The cast is on the runtime object: a request whose Type says "CounterWidget"
                    // but whose class is another UpdateWidget subclass throws InvalidCastException
                    // here rather than reaching the facade.
                    return _converterFacade.Convert<UpdateCounterWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateCounterWidget) restModel);
                case "EventsViewerWidget":
                    return _converterFacade.Convert<UpdateEventsViewerWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateEventsViewerWidget) restModel);
                case "RecentlyDetectedDevicesWidget":
                    return _converterFacade.Convert<UpdateRecentlyDetectedDevicesWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateRecentlyDetectedDevicesWidget) restModel);
                case "ServiceResponseTimeWidget":
                    return _converterFacade.Convert<UpdateServiceResponseTimeWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateServiceResponseTimeWidget) restModel);
                case "MapWidget":
                    return _converterFacade.Convert<UpdateMapWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateMapWidget)restModel);
                case "ViolationRegistryWidget":
                    return _converterFacade.Convert<UpdateViolationRegistryWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateViolationRegistryWidget) restModel);
                case "HardwareConfigurationChangesWidget":
                    return _converterFacade.Convert<UpdateHardwareConfigurationChangesWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateHardwareConfigurationChangesWidget) restModel);
                case "ResourcesChangesWidget":
                    return _converterFacade.Convert<UpdateResourcesChangesWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateResourcesChangesWidget) restModel);
                case "SoftwareConfigurationChangesWidget":
                    return _converterFacade.Convert<UpdateSoftwareConfigurationChangesWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateSoftwareConfigurationChangesWidget) restModel);
                // This case and the next two reach converters that first require a non-empty
                // GroupType, then copy only the fields that differ from the stored widget.
                case "ApplicationsUsageByActivityTimeRankingWidget":
                    return _converterFacade.Convert<UpdateApplicationsUsageByActivityTimeRankingWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateApplicationsUsageByActivityTimeRankingWidget) restModel);
                case "ApplicationsUsageByTotalTimeRankingWidget":
                    return _converterFacade.Convert<UpdateApplicationsUsageByTotalTimeRankingWidget, BaseWidgetUpdater, Guid>(
                        pkey, (UpdateApplicationsUsageByTotalTimeRankingWidget) restModel);
                case "NetworkUsageRankingWidget":
                    return _converterFacade.Convert<UpdateNetworkUsageRankingWidget, BaseWidgetUpdater, Guid>(
                        pkey, (UpdateNetworkUsageRankingWidget) restModel);
                case "PrintingRankingWidget":
                    return _converterFacade.Convert<UpdatePrintingRankingWidget, BaseWidgetUpdater, Guid>(pkey, (UpdatePrintingRankingWidget) restModel);
                case "WebsitesVisitsRankingWidget":
                    return _converterFacade.Convert<UpdateWebsitesVisitsRankingWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateWebsitesVisitsRankingWidget) restModel);
                case "NewestTicketsWidget":
                    return _converterFacade.Convert<UpdateNewestTicketsWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateNewestTicketsWidget) restModel);
                case "UpcomingSLAMetricWarningsWidget":
                    return _converterFacade.Convert<UpdateUpcomingSLAMetricWarningsWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateUpcomingSLAMetricWarningsWidget) restModel);
                case "LatestTicketsWithExceedMetricWidget":
                    return _converterFacade.Convert<UpdateLatestTicketsWithExceedMetricWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateLatestTicketsWithExceedMetricWidget) restModel);
                case "OldestTicketsWidget":
                    return _converterFacade.Convert<UpdateOldestTicketsWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateOldestTicketsWidget) restModel);
                case "UnclosedTicketsStatisticsWidget":
                    return _converterFacade.Convert<UpdateUnclosedTicketsStatisticsWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateUnclosedTicketsStatisticsWidget)restModel);
                case "RecentlyConnectedDevicesWidget":
                    return _converterFacade.Convert<UpdateRecentlyConnectedDevicesWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateRecentlyConnectedDevicesWidget) restModel);
                case "RecentFileOperationsWidget":
                    return _converterFacade.Convert<UpdateRecentFileOperationsWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateRecentFileOperationsWidget) restModel);
                case "FirewallWidget":
                    return _converterFacade.Convert<UpdateFirewallWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateFirewallWidget) restModel);
                case "AntivirusWidget":
                    return _converterFacade.Convert<UpdateAntivirusWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateAntivirusWidget) restModel);
                case "BitLockerWidget":
                    return _converterFacade.Convert<UpdateBitLockerWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateBitLockerWidget) restModel);
                case "ProductivityRankingWidget":
                    return _converterFacade.Convert<UpdateProductivityRankingWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateProductivityRankingWidget)restModel);
                case "UnproductiveTimeRankingWidget":
                    return _converterFacade.Convert<UpdateUnproductiveTimeRankingWidget, BaseWidgetUpdater, Guid>(pkey, (UpdateUnproductiveTimeRankingWidget)restModel);
                // Any Type not listed above, including null, lands here; no updater is produced
                // and the caller gets an ArgumentOutOfRangeException whose message does not name
                // the bad value.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
