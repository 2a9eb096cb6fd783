/*
 * Turns a widget's sorting string into the ordering object that belongs to that widget's kind. It
 * resolves the widget's type through ProxyTypeResolver.GetUnderlyingType and looks that type up in
 * a fixed table. Parsing is then delegated to a JsonOrderingConverter for the matching ordering
 * class.
 */
using System;
using System.Collections.Generic;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.NetworkUsageRanking;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges;

namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
	public class WidgetOrderingConverter : IWidgetOrderingConverter
	{
		/// <summary>
		/// The four keys are matched by exact Type equality, so a subclass of a listed widget finds
		/// no entry.
		/// </summary>
		private readonly Dictionary<Type, IOrderingConverter> _converters = new Dictionary<Type, IOrderingConverter>()
		{
			{ typeof(EventsViewerWidget), new JsonOrderingConverter<AlertsGeneratedOrdering>() },
			{ typeof(HardwareConfigurationChangesWidget), new JsonOrderingConverter<HardwareConfigurationChangesOrdering>() },
			{ typeof(SoftwareConfigurationChangesWidget), new JsonOrderingConverter<SoftwareConfigurationChangesOrdering>() },
			{ typeof(NetworkUsageRankingWidget), new JsonOrderingConverter<NetworkUsageRankingOrdering>() }
		};

		public object Convert(Widget widget, string sortingString)
		{
			// The lookup uses the type returned here rather than widget.GetType().
			var keyType = ProxyTypeResolver.GetUnderlyingType(widget);

			// Widget kinds not in the table yield null, and their sorting string is never parsed.
			// For example, an EventsViewerWidget with an empty string gets a new
			// AlertsGeneratedOrdering.
			return _converters.TryGetValue(keyType, out IOrderingConverter converter) ? converter.Convert(sortingString) : null;
		}
	}
}
