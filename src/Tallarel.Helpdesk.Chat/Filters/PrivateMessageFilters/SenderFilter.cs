/*
 * Builds a predicate that keeps private messages whose sender id is in a given set, in the same
 * way as ReceiverFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    public class SenderFilter : IFilter<PrivateMessage>
    {
        private readonly int[] _senderIds;

        public SenderFilter(IEnumerable<int> senderIds)
        {
            // The ids are copied into an array once, so the caller's sequence can change
            // afterwards without effect. A null sequence throws ArgumentNullException.
            _senderIds = senderIds.ToArray();
        }

        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                // With [5] the test is Sender.Id == 5. An empty set or a larger one uses Contains,
                // and the empty set matches no message.
                if (_senderIds.Length == 1)
                {
                    var senderId = _senderIds[0];
                    return m => m.Sender.Id == senderId;
                }
                return m => _senderIds.Contains(m.Sender.Id);
            }
        }
    }
}
