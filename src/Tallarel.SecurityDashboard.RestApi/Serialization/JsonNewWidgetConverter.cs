/*
 * Deserializes a request body declared as NewWidget into the concrete New*Widget request model
 * named by its type property. Create reads that string and compares it with widget class names
 * taken through nameof. It returns an empty instance, and BaseJsonConverter.ReadJson then
 * populates that instance from the same buffered JSON. JsonUpdateWidgetConverter keeps the same
 * list of names for update bodies, so adding a widget kind here usually calls for a matching case
 * there.
 */
using System;
using Tallarel.Core.Domain.Model.Dashboard;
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
	public class JsonNewWidgetConverter : BaseJsonConverter
	{
		/// <summary>
		/// Only an empty instance is returned here, because property values are copied in
		/// afterwards by the base class. That is why every model needs a parameterless constructor.
		/// </summary>
		protected override object Create(JObject jsonObject)
		{
			// The type property must be present, because a missing key yields null and ToString
			// then throws. Matching is exact and case-sensitive against simple class names with no
			// namespace. For example, {"type":"CounterWidget"} becomes a NewCounterWidget, while
			// "counterWidget" falls to the default case.
			switch (jsonObject["type"].ToString())
			{
				// nameof yields only the simple name, so renaming a widget class changes the
				// string that clients must send.
				case nameof(CounterWidget):
					return new NewCounterWidget();

				case nameof(EventsViewerWidget):
					return new NewEventsViewerWidget();

				case nameof(RecentlyDetectedDevicesWidget):
					return new NewRecentlyDetectedDevicesWidget();

				case nameof(RecentFileOperationsWidget):
					return new NewRecentFileOperationsWidget();

				case nameof(FirewallWidget):
					return new NewFirewallWidget();

				case nameof(BitLockerWidget):
					return new NewBitLockerWidget();

				case nameof(AntivirusWidget):
					return new NewAntivirusWidget();

				case nameof(RecentlyConnectedDevicesWidget):
					return new NewRecentlyConnectedDevicesWidget();

				case nameof(NewestTicketsWidget):
					return new NewNewestTicketsWidget();

				case nameof(OldestTicketsWidget):
					return new NewOldestTicketsWidget();

				case nameof(UnclosedTicketsStatisticsWidget):
					return new NewUnclosedTicketsStatisticsWidget();

				case nameof(HardwareConfigurationChangesWidget):
					return new NewHardwareConfigurationChangesWidget();

				case nameof(ResourcesChangesWidget):
					return new NewResourcesChangesWidget();

				case nameof(SoftwareConfigurationChangesWidget):
					return new NewSoftwareConfigurationChangesWidget();

				case nameof(ServiceResponseTimeWidget):
					return new NewServiceResponseTimeWidget();

				case nameof(MapWidget):
					return new NewMapWidget();

				case nameof(ViolationRegistryWidget):
					return new NewViolationRegistryWidget();

				case nameof(ProductivityRankingWidget):
					return new NewProductivityRankingWidget();

				case nameof(UnproductiveTimeRankingWidget):
					return new NewUnproductiveTimeRankingWidget();

				case nameof(ApplicationsUsageByActivityTimeRankingWidget):
					return new NewApplicationsUsageByActivityTimeRankingWidget();

				case nameof(ApplicationsUsageByTotalTimeRankingWidget):
					return new NewApplicationsUsageByTotalTimeRankingWidget();

				case nameof(NetworkUsageRankingWidget):
					return new NewNetworkUsageRankingWidget();

				case nameof(PrintingRankingWidget):
					return new NewPrintingRankingWidget();

				case nameof(WebsitesVisitsRankingWidget):
					return new NewWebsitesVisitsRankingWidget();

				case nameof(UpcomingSLAMetricWarningsWidget):
					return new NewUpcomingSLAMetricWarningsWidget();

				case nameof(LatestTicketsWithExceedMetricWidget):
					return new NewLatestTicketsWithExceedMetricWidget();

                default:
					// Unknown or non-string type values end here with
					// System.NotSupportedException. This file does not import the web exceptions
					// namespace, so that is the type used. The message includes the raw type
					// value.
					throw new NotSupportedException($"Type {jsonObject["type"]} is not supported!");
            }
		}

		public override bool CanConvert(Type objectType)
		{
			// Only properties declared exactly as NewWidget are routed here. Type equality ignores
			// inheritance, so the concrete classes returned by Create are not matched by this
			// check.
			return objectType == typeof(NewWidget);
		}
	}
}
