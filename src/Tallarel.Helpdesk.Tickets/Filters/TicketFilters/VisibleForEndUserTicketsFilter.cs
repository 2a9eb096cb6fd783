/*
 * Gives an end user's ticket predicate: a ticket passes when that user is its requester, one of
 * its watchers or one of its approvers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using TicketModel = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class VisibleForEndUserTicketsFilter : IFilter<TicketModel>
    {
        private readonly int _currentUserId;

        public VisibleForEndUserTicketsFilter(User currentUser)
        {
            if (currentUser.UserRoleHd != UserRoleHd.EndUser) throw new ArgumentException();

            _currentUserId = currentUser.Id;
        }

        /// <summary>
        /// Unlike the User overload, which rejects any role other than end user, this overload
        /// takes the id with no role check.
        /// </summary>
        public VisibleForEndUserTicketsFilter(int currentUserId)
        {
            _currentUserId = currentUserId;
        }

        public Expression<Func<TicketModel, bool>> Filter
        {
            get
            {
                // Assignment to the user is not part of this test.
                return ticket => ticket.Requester.Id == _currentUserId
                                 || ticket.Watchers.Select(w => w.Id).Contains(_currentUserId)
                                 || ticket.Approvers.Select(w => w.User.Id).Contains(_currentUserId);
            }
        }
    }
}
