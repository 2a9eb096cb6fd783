/*
 * Builds a predicate that keeps private messages whose receiver id is in a given set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    public class ReceiverFilter : IFilter<PrivateMessage>
    {
        private readonly int[] _receiverIds;

        public ReceiverFilter(IEnumerable<int> receiverIds)
        {
            // ToArray takes a copy of the ids once, so later changes to the source have no effect.
            // A null sequence throws ArgumentNullException here.
            _receiverIds = receiverIds.ToArray();
        }

        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                // One id gives a plain equality against a local copy: [7] becomes Receiver.Id ==
                // 7. Zero ids or several ids use Contains, so [3,7] matches either id and an empty
                // set matches nothing.
                if (_receiverIds.Length == 1)
                {
                    var receiverId = _receiverIds[0];
                    return m => m.Receiver.Id == receiverId;
                }
                return m => _receiverIds.Contains(m.Receiver.Id);
            }
        }
    }
}
