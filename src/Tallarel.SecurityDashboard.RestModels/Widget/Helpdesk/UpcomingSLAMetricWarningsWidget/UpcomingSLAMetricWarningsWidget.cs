/*
 * View of the upcoming SLA metric warnings widget; its Type string and both settings match the
 * create and update requests.
 */
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget
{
	public class UpcomingSLAMetricWarningsWidget : WidgetModel
	{
		public override string Type => "UpcomingSLAMetricWarningsWidget";

		public TimeResolveTypeRequestParam TimeResolveType { get; set; }

		public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
	}
}
