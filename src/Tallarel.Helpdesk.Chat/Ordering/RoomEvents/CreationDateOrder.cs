/*
 * Orders room events by CreationDate, ascending by default (asc = true), so the oldest events come
 * first unless descending is requested.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using RoomEventModel = Tallarel.Helpdesk.DomainModel.Chat.RoomEvent;

namespace Tallarel.Helpdesk.Chat.Ordering.RoomEvents
{
	public class CreationDateOrder : AOrder<RoomEventModel, DateTime>
	{
		public CreationDateOrder(bool asc = true) : base(asc) {}

		public override Expression<Func<RoomEventModel, DateTime>> OrderFunc
		{
			get { return e => e.CreationDate; }
		}
	}
}
