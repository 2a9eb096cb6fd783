/*
 * Builds a predicate that drops file-transfer messages and keeps every other private message.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters
{
    public class WithoutFileTransferMessageFilter : IFilter<PrivateMessage>
    {
        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                // The is test also excludes any class derived from FileTransferMessage.
                return m => !(m is FileTransferMessage);
            }
        }
    }
}
