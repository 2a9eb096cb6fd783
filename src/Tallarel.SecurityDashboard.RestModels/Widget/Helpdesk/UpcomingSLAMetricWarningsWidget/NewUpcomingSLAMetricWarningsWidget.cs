/*
 * Request to create the upcoming SLA metric warnings widget with a time-resolve type and a
 * date-time column mode, matching the view.
 */
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget
{
	public class NewUpcomingSLAMetricWarningsWidget : NewWidget
	{
		public override string Type => "UpcomingSLAMetricWarningsWidget";

		public TimeResolveTypeRequestParam TimeResolveType { get; set; }

		public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
	}
}
