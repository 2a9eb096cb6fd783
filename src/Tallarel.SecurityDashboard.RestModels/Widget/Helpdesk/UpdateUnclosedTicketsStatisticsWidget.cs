/*
 * Request to update the unclosed-tickets statistics widget; it sends category ids, while the view
 * answers with whole Category objects.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk
{
	public class UpdateUnclosedTicketsStatisticsWidget : UpdateWidget
	{
		public UnclosedTicketsStatisticType StatisticType { get; set; }

		public CategoryFilter CategoryFilter { get; set; }

		public Guid[] CategoryIds { get; set; }

		public override string Type => "UnclosedTicketsStatisticsWidget";
	}
}
