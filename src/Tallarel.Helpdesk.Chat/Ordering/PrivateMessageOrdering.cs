/*
 * Turns a requested creation-date direction into an order for private messages: Asc sorts oldest
 * first, while Desc and None both give CreationDateOrder's descending default.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using MessageOrder = Tallarel.Helpdesk.Chat.Ordering.PrivateMessages.CreationDateOrder;
namespace Tallarel.Helpdesk.Chat.Ordering
{
	public class PrivateMessageOrdering : IOrdering<PrivateMessage>
	{
		public OrderDirection CreationDate { get; set; }

		public IOrder<PrivateMessage> AsOrder()
		{
			return CreationDate != OrderDirection.None
				? new MessageOrder(CreationDate == OrderDirection.Asc)
				: (IOrder<PrivateMessage>) new MessageOrder();
		}
	}
}
