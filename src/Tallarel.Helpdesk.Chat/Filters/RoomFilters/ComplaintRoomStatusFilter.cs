/*
 * Filters complaint rooms on whether their status is IssueOpen, which splits every status value
 * into yes or no.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class ComplaintRoomStatusFilter : IFilter<ComplaintRoom>
    {
        private readonly bool _issueOpen;

        public ComplaintRoomStatusFilter(bool issueOpen)
        {
            _issueOpen = issueOpen;
        }

        public Expression<Func<ComplaintRoom, bool>> Filter
        {
            get
            {
                // True keeps only IssueOpen rooms. The false branch below is its exact complement,
                // so the two together cover every room.
                if (_issueOpen)
                    return x => x.RoomStatus == ComplaintRoomStatus.IssueOpen;

                // Any status other than IssueOpen counts as not open.
                return x => x.RoomStatus != ComplaintRoomStatus.IssueOpen;
            }
        }
    }
}
