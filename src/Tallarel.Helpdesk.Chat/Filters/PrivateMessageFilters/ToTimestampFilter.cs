/*
 * Builds a predicate that keeps private messages created at or before a given moment.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    public class ToTimestampFilter : IFilter<PrivateMessage>
    {
        private readonly DateTime _to;
        public ToTimestampFilter(DateTime to)
        {
            _to = to;
        }
        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                // The bound is inclusive: with _to at 18:00, a message stamped exactly 18:00 is
                // kept.
                return message => message.CreationDate <= _to;
            }
        }
    }
}
