using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
	/// <summary>
	/// Declares conversion of a ViewCondition into an expression over tickets that can serve as a
	/// query predicate.
	/// </summary>
	public interface ITicketViewQueryFactory
	{
		Expression<Func<Ticket, bool>> GetFilterFunc(ViewCondition condition);
	}
}
