/*
 * Builds a predicate that keeps private messages created at or after a given moment.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    public class FromTimestampFilter : IFilter<PrivateMessage>
    {
        private readonly DateTime _from;

        public FromTimestampFilter(DateTime from)
        {
            _from = from;
        }

        public Expression<Func<PrivateMessage, bool>> Filter
        {
            // The bound is inclusive: with _from at 10:00, a message created exactly at 10:00
            // passes. Used with ToTimestampFilter, both ends of the range are closed.
            get { return message => message.CreationDate >= _from; }
        }
    }
}
