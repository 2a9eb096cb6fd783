/*
 * Adds two ticket helpers. Update brings a ticket's watchers in line with a wanted list through
 * the watcher service, and HasDirectAccess tells whether a user is the ticket's requester, a
 * watcher or an approver.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets
{
    public static class TicketWatcherServiceExtensions
    {
        public static void Update(this IWatcherService watcherService, Ticket ticket, User[] newWatchers,
            bool explicitly = true)
        {
            var currentWatchers = ticket.Watchers;

            // Both differences are built as arrays before any change, because Remove and Add alter
            // ticket.Watchers. For example, current {A,B} and new {B,C} removes A and then adds C.
            var subtract = currentWatchers.Except(newWatchers).ToArray();
            var addition = newWatchers.Except(currentWatchers).ToArray();

            foreach (var user in subtract)
            {
                watcherService.Remove(ticket, user, explicitly);
            }

            foreach (var watcher in addition)
            {
                watcherService.Add(ticket, watcher, explicitly);
            }
        }

        public static bool HasDirectAccess(this Ticket ticket, User user)
        {
            // Matches by Id, not by reference; a null requester just moves on to the watcher and
            // approver checks.
            if (ticket.Requester == null || ticket.Requester.Id != user.Id)
            {
                if (ticket.Watchers.All(w => w.Id != user.Id))
                {
                    return ticket.Approvers.Any(a => a.User != null && a.User.Id == user.Id);
                }
            }

            return true;
        }
    }
}
