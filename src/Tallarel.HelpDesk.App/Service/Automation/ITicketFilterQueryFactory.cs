using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.HelpDesk.App.Service.Automation
{
    /// <summary>
    /// Turns a custom filter into an expression tree rather than a compiled delegate, so the
    /// condition can be composed into ticket queries and translated by the query provider.
    /// </summary>
    public interface ITicketFilterQueryFactory
    {
        /// <summary>
        /// Returns a filter function to be used in queries created from a given filter.
        /// </summary>
        /// <param name="filter">Filter to create query from.</param>
        Expression<Func<Ticket, bool>> GetFilterFunc(Filter filter);
    }
}
