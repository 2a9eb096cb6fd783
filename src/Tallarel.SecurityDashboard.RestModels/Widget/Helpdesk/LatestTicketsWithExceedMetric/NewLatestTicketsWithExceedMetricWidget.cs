/*
 * Request to create the widget for latest tickets with an exceeded metric; its Type string and
 * both settings match the view and update models.
 */
using System;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric
{
	public class NewLatestTicketsWithExceedMetricWidget : NewWidget
	{
		public override string Type => "LatestTicketsWithExceedMetricWidget";

		public TimeResolveTypeRequestParam TimeResolveType { get; set; }

		public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
	}
}
