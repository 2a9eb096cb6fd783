/*
 * Orders room issues by display id through DisplayIdOrder; Asc and None both sort ascending, and
 * only an explicit Desc reverses the order.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using RoomIssueOrder = Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering.DisplayIdOrder;
namespace Tallarel.Helpdesk.Chat.Ordering
{
	public class RoomIssueOrdering : IOrdering<Ticket>
	{
		public OrderDirection DisplayIdOrder { get; set; }

		public IOrder<Ticket> AsOrder()
		{
			return DisplayIdOrder != OrderDirection.None
				? new RoomIssueOrder(DisplayIdOrder == OrderDirection.Asc)
				: (IOrder<Ticket>) new RoomIssueOrder(true);
		}
	}
}
