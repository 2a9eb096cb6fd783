/*
 * Turns optional chat-user search criteria into a list of filters. Each criterion that is set adds
 * exactly one filter, and each unset criterion adds none.
 */
using Tallarel.Helpdesk.Chat.Filters.ChatUserFilters;
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class ChatUserSpecification : ISpecification<ChatUser>
    {
        public DateTime? UpdateDateTimeBefore { get; set; }

        public Status? UserStatus { get; set; }

        public IEnumerable<IFilter<ChatUser>> AsEnumerableFilters()
        {
            var result = new List<IFilter<ChatUser>>();

            // The pattern match unwraps the nullable and skips the filter when the value is null.
            if (UpdateDateTimeBefore is DateTime time)
            {
                result.Add(new UpdateDateTimeBeforeFilter(time));
            }

            if (UserStatus is Status status)
            {
                result.Add(new UserStatusFilter(status));
            }

            // With neither criterion set, this returns an empty list rather than null; with both
            // set, it returns two filters, date first.
            return result;
        }

    }
}
