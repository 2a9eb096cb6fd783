/*
 * Reads ticket events from the context's event set: by key, as the whole set, untracked, or
 * narrowed by filter expressions that the ordered overload unwraps and hands on before sorting.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets
{
	public class TicketEventRepository: ITicketEventRepository
	{
		private readonly IDbSet<TicketEvent> _ticketEventsSet;

		public TicketEventRepository(ITicketContext ctx)
		{
			_ticketEventsSet = ctx.TicketEvents;
		}

		/// <summary>
		/// Each filter is chained with Where, so an event must match all of them; null or empty
		/// filters yield the whole set.
		/// </summary>
		public IQueryable<TicketEvent> Get(IEnumerable<Expression<Func<TicketEvent, bool>>> filters) =>
			(filters ?? Enumerable.Empty<Expression<Func<TicketEvent, bool>>>()).Aggregate(_ticketEventsSet.AsQueryable(),
				(current, filter) => current.Where(filter));

		public IOrderedQueryable<TicketEvent> Get(IEnumerable<IFilter<TicketEvent>> filters, IOrder<TicketEvent> ordering)
		{
			// A null filters list stays null through the ?. and is treated as empty.
			IQueryable<TicketEvent> res = Get(filters?.Select(f => f.Filter));
			return ordering.Order(res);
		}

		public TicketEvent Get(Guid pkey)
		{
			// Find looks up by primary key, and a missing event throws rather than returning null.
			TicketEvent submit = _ticketEventsSet.Find(pkey);
			if (submit == null)
				throw new NotFoundException<TicketEvent>(pkey);
			return submit;
		}

		public IQueryable<TicketEvent> GetAll() => _ticketEventsSet;

		/// <summary>
		/// Entities read this way are not tracked, so changes to them are not saved by the context.
		/// </summary>
		public IQueryable<TicketEvent> GetAsNoTracking() => _ticketEventsSet.AsNoTracking();
	}
}
