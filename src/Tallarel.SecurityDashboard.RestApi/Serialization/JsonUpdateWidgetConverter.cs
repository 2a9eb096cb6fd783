/*
 * Deserializes a request body declared as UpdateWidget into the concrete Update*Widget request
 * model named by its type property. Create maps the type string to an empty instance.
 * BaseJsonConverter.ReadJson then populates it from the buffered JSON, so the models need
 * parameterless constructors. The accepted names and their order match JsonNewWidgetConverter, and
 * only the returned classes differ. A new widget kind needs a case here as well as in the
 * new-widget converter, or updates for it are rejected.
 */
using System;
using Tallarel.Core.Domain.Model.Dashboard;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
    public class JsonUpdateWidgetConverter : BaseJsonConverter
    {
        /// <summary>
        /// Properties are not read here apart from type, and the base class fills them in
        /// afterwards.
        /// </summary>
        protected override object Create(JObject jsonObject)
        {
            // The type property must exist, because indexing a missing key yields null and
            // ToString then throws. The comparison is exact and case-sensitive. For example,
            // {"type":"MapWidget"} returns an UpdateMapWidget, and "mapwidget" reaches the default
            // case.
            switch (jsonObject["type"].ToString())
            {
                // Each case compares only the simple class name produced by nameof. So it makes no
                // difference which imported namespace supplies a given widget class, as long as
                // the name resolves to one type.
                case nameof(CounterWidget):
                    return new UpdateCounterWidget();

                case nameof(EventsViewerWidget):
                    return new UpdateEventsViewerWidget();

                case nameof(RecentlyDetectedDevicesWidget):
                    return new UpdateRecentlyDetectedDevicesWidget();

                case nameof(RecentFileOperationsWidget):
                    return new UpdateRecentFileOperationsWidget();

				case nameof(FirewallWidget):
					return new UpdateFirewallWidget();

                case nameof(BitLockerWidget):
                    return new UpdateBitLockerWidget();

                case nameof(AntivirusWidget):
                    return new UpdateAntivirusWidget();

                case nameof(RecentlyConnectedDevicesWidget):
                    return new UpdateRecentlyConnectedDevicesWidget();

                case nameof(NewestTicketsWidget):
                    return new UpdateNewestTicketsWidget();

                case nameof(OldestTicketsWidget):
                    return new UpdateOldestTicketsWidget();

                case nameof(UnclosedTicketsStatisticsWidget):
                    return new UpdateUnclosedTicketsStatisticsWidget();

                case nameof(HardwareConfigurationChangesWidget):
	                return new UpdateHardwareConfigurationChangesWidget();

                case nameof(ResourcesChangesWidget):
	                return new UpdateResourcesChangesWidget();

                case nameof(SoftwareConfigurationChangesWidget):
	                return new UpdateSoftwareConfigurationChangesWidget();

                case nameof(ServiceResponseTimeWidget):
                    return new UpdateServiceResponseTimeWidget();

                case nameof(MapWidget):
	                return new UpdateMapWidget();

                case nameof(ViolationRegistryWidget):
	                return new UpdateViolationRegistryWidget();

                case nameof(ProductivityRankingWidget):
                    return new UpdateProductivityRankingWidget();

                case nameof(UnproductiveTimeRankingWidget):
                    return new UpdateUnproductiveTimeRankingWidget();

                case nameof(ApplicationsUsageByActivityTimeRankingWidget):
                    return new UpdateApplicationsUsageByActivityTimeRankingWidget();

                case nameof(ApplicationsUsageByTotalTimeRankingWidget):
                    return new UpdateApplicationsUsageByTotalTimeRankingWidget();

                case nameof(NetworkUsageRankingWidget):
                    return new UpdateNetworkUsageRankingWidget();

                case nameof(PrintingRankingWidget):
                    return new UpdatePrintingRankingWidget();

                case nameof(WebsitesVisitsRankingWidget):
                    return new UpdateWebsitesVisitsRankingWidget();

                case nameof(UpcomingSLAMetricWarningsWidget):
	                return new UpdateUpcomingSLAMetricWarningsWidget();

                case nameof(LatestTicketsWithExceedMetricWidget):
	                return new UpdateLatestTicketsWithExceedMetricWidget();

				default:
					// The name is fully qualified because both System and the web exceptions
					// namespace are imported, and both declare a NotSupportedException. Writing
					// the short name alone would be ambiguous. The message carries the raw type
					// value.
					throw new Tallarel.nVision.Web.Exceptions.NotSupportedException($"Type {jsonObject["type"]} is not supported!");
			}
        }

        public override bool CanConvert(Type objectType)
        {
            // Exact type equality means only properties declared as UpdateWidget use this
            // converter. The concrete Update* classes are not matched by this check themselves.
            return objectType == typeof(UpdateWidget);
        }
    }
}
