/*
 * Chat-user filter that keeps users whose last update is earlier than a timestamp fixed at
 * construction, exposed as an expression tree.
 */
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Filters.ChatUserFilters
{
    public class UpdateDateTimeBeforeFilter : IFilter<ChatUser>
    {
        private readonly DateTime _timestamp;

        public UpdateDateTimeBeforeFilter(DateTime timestamp)
        {
            _timestamp = timestamp;
        }

        /// <summary>
        /// Strict less-than, so a user updated exactly at the timestamp is excluded.
        /// </summary>
        public Expression<Func<ChatUser, bool>> Filter => x => x.LastUpdated < _timestamp;
    }
}
