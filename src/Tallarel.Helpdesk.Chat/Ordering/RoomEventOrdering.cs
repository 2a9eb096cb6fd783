/*
 * Builds a creation-date order for room events from optional parameters; null parameters give
 * None, and None falls back to CreationDateOrder's ascending default, which is the opposite of the
 * private-message default.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;


namespace Tallarel.Helpdesk.Chat.Ordering
{
	public class RoomEventOrdering : IOrdering<RoomEvent>
	{
		public RoomEventOrdering(RoomEventOrderParams orderParams = null)
		{
			CreationDate = orderParams?.CreationDate ?? OrderDirection.None;
		}

		public OrderDirection CreationDate { get; set; }

		public IOrder<RoomEvent> AsOrder()
		{
			return CreationDate != OrderDirection.None
				? new RoomEvents.CreationDateOrder(CreationDate == OrderDirection.Asc)
				: (IOrder<RoomEvent>) new RoomEvents.CreationDateOrder();
		}
	}
}
