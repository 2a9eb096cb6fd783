/*
 * Request to create the unclosed-tickets statistics widget with a statistic type and a category
 * filter; it sends category ids, while the view returns whole Category objects.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
	public class NewUnclosedTicketsStatisticsWidget : NewWidget
	{
		public CategoryFilter CategoryFilter { get; set; }

		public Guid[] CategoryIds { get; set; }

		public override string Type => "UnclosedTicketsStatisticsWidget";

		public UnclosedTicketsStatisticType StatisticType { get; set; }
	}
}
