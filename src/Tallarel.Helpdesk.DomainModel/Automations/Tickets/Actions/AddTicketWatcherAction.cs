/*
 * Defines an automation action that adds users as watchers of a ticket. Two such actions are equal
 * when they name the same set of users.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class AddTicketWatcherAction : AutomationAction
    {
        public AddTicketWatcherAction( IEnumerable<User> watchers )
        {
            // ToList builds a new list, so later changes to the passed sequence are not seen; a
            // null sequence throws.
            Watchers = watchers.ToList();
        }

        protected AddTicketWatcherAction()
        {
        }

        public override TicketActionType Type => TicketActionType.AddTicketWatcher;

        public virtual ICollection<User> Watchers { get; set; }

        public override bool Equals( AutomationAction other )
        {
            // Counts are checked first; then every watcher id in the other action must appear
            // here, so [3,5] equals [5,3].
            if (other is AddTicketWatcherAction watcherAction && watcherAction.Watchers.Count == Watchers.Count)
            {
                return !watcherAction.Watchers.Select( x => x.Id ).Except( Watchers.Select( x => x.Id ) ).Any();
            }
            return false;
        }
    }
}
