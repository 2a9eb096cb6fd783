/*
 * Adds and removes ticket watchers, enforcing rules on who may be added or removed based on the
 * current origin. Each real change updates ticket.Watchers, records a watcher event in
 * ticket.Events, and raises a domain event on the event bus carrying that event's id and the
 * explicitly flag. Calls that change nothing return without recording anything.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets
{
    internal class WatcherService : IWatcherService
    {
        /// <summary>
        /// Cap on end-user watchers per ticket, enforced only for user-originated adds of end
        /// users.
        /// </summary>
        private const int EndUserWatcherLimit = 100;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public WatcherService(IOriginContext originContext, IEventBus eventBus)
        {
            _originContext = originContext;
            _eventBus = eventBus;
        }

        public bool Add(Ticket ticket, User newWatcher, bool explicitly = false)
        {
            Require.IsTrue<ArgumentException<User>>(newWatcher.Activated, () => new ArgumentException<User>("User not active"));

            // Passes if the origin is not a user, the new watcher is an admin or agent, or the
            // ticket has fewer than 100 end-user watchers. For example, with 100 already present,
            // a user adding an end user is forbidden.
            Require.IsTrue<ForbiddenException>(
                _originContext.Origin.Type != OriginType.User ||
                UserRoleHd.Admin == newWatcher.UserRoleHd ||
                UserRoleHd.Agent == newWatcher.UserRoleHd ||
                ticket.Watchers.Count(w => w.UserRoleHd == UserRoleHd.EndUser) < EndUserWatcherLimit, () => new ForbiddenException("Enduser watcher limit exceeded"));

            Require.IsFalse<ArgumentException<User>>(newWatcher.Deleted, () => new ArgumentException<User>("Cannot add deleted user to watchers"));

            // Adding an existing watcher returns false with no event, after the checks above have
            // already run.
            if (ticket.Watchers.Contains(newWatcher))
                return false;

            ticket.Watchers.Add(newWatcher);
            var createdEvent = new TicketWatcherAddedEvent(_originContext.Origin, ticket, newWatcher);
            ticket.Events.Add(createdEvent);

            // The bus event is built after the ticket event so that it can carry createdEvent.Id.
            _eventBus.Trigger(new TicketWatcherAdded(_originContext.Origin, ticket.Id, newWatcher.Id, createdEvent.Id, explicitly));

            return true;
        }

        public IQueryable<User> Get(Ticket ticket)
        {
            return ticket.Watchers.AsQueryable();
        }

        /// <summary>
        /// Unknown user ids are ignored, and explicitly stays at its default of false for this
        /// overload.
        /// </summary>
        public void Remove(Ticket ticket, int userId)
        {
            var user = ticket.Watchers.SingleOrDefault(u => u.Id == userId);

            if (user != null)
            {
                Remove(ticket, user);
            }
        }

        public void Remove(Ticket ticket, User user, bool explicitly = false)
        {
            // A user origin may remove only themselves unless they are an admin or agent; other
            // origins skip this check.
            if (_originContext.Origin.Type == OriginType.User)
            {
                var originUser = _originContext.Origin.User;

                Require.IsTrue<ForbiddenException>(
                    UserRoleHd.Admin == originUser.UserRoleHd ||
                    UserRoleHd.Agent == originUser.UserRoleHd ||
                    originUser.Id == user.Id,
                    () => new ForbiddenException());
            }

            // Remove returns false when the user was not watching, and then no event is recorded
            // or raised.
            if (ticket.Watchers.Remove(user))
            {
                var removedEvent = new TicketWatcherRemovedEvent(_originContext.Origin, ticket, user);
                ticket.Events.Add(removedEvent);

                _eventBus.Trigger(new TicketWatcherRemoved(_originContext.Origin, ticket.Id, user.Id, removedEvent.Id, explicitly));
            }
        }
    }
}
