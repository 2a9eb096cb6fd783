/*
 * Collects private message filters fluently: each Set method wraps its argument in a filter,
 * appends it through Add and returns the same builder, and enumerating yields the filters in the
 * order they were set. Nothing replaces an earlier filter, so setting the same kind twice keeps
 * both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    /// <summary>
    /// Collects the private message filters set on it; the repository reads it as its filter list.
    /// </summary>
    public class PrivateMessageFilterBuilder : IEnumerable<IFilter<PrivateMessage>>
    {
        private readonly List<IFilter<PrivateMessage>> _filters = new List<IFilter<PrivateMessage>>();

        public PrivateMessageFilterBuilder SetReceiverFilter(IEnumerable<int> receiverIds) => Add(new ReceiverFilter(receiverIds));

        public PrivateMessageFilterBuilder SetSenderFilter(IEnumerable<int> senderIds) => Add(new SenderFilter(senderIds));

        public PrivateMessageFilterBuilder SetIsReadFilter(bool isRead) => Add(new IsReadFilter(isRead));

        public PrivateMessageFilterBuilder SetToTimestampFilter(DateTime to) => Add(new ToTimestampFilter(to));

        public IEnumerator<IFilter<PrivateMessage>> GetEnumerator() => _filters.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private PrivateMessageFilterBuilder Add(IFilter<PrivateMessage> filter)
        {
            _filters.Add(filter);
            // Returning this allows chains such as SetSenderFilter(ids).SetIsReadFilter(false).
            return this;
        }
    }
}
