using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    /// <summary>
    /// Conversation messages that are read, or unread; file transfers carry no read state and
    /// match neither.
    /// </summary>
    public class IsReadFilter : IFilter<PrivateMessage>
    {
        private readonly bool _isRead;

        public IsReadFilter(bool isRead)
        {
            _isRead = isRead;
        }

        public Expression<Func<PrivateMessage, bool>> Filter =>
            m => m is ConversationMessage && (m as ConversationMessage).IsRead == _isRead;
    }
}
