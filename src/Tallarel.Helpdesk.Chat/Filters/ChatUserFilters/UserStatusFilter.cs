/*
 * Chat-user filter that keeps users whose status equals the one given at construction, exposed as
 * an expression rather than a compiled delegate.
 */
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Filters.ChatUserFilters
{
    public class UserStatusFilter : IFilter<ChatUser>
    {
        private readonly Status _status;

        public UserStatusFilter(Status status)
        {
            _status = status;
        }

        /// <summary>
        /// The lambda reads the readonly field, so every use compares against the constructor's
        /// value.
        /// </summary>
        public Expression<Func<ChatUser, bool>> Filter => x => x.Status == _status;
    }

}
