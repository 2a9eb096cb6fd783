/*
 * View of the unclosed-tickets statistics widget; it returns whole Category objects where the
 * create and update requests send only category ids.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
	public class UnclosedTicketsStatisticsWidget : WidgetModel
	{
		public UnclosedTicketsStatisticType StatisticType { get; set; }

		public Category[] Categories { get; set; }

		public CategoryFilter CategoryFilter { get; set; }

		public override string Type => "UnclosedTicketsStatisticsWidget";
	}
}
