/*
 * Holds the REST shape of a watcher being added to a ticket; the required Watcher is the REST user
 * model imported from the Users.Rest namespace.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketWatcherAddedEventRest : TicketEventRest
    {
        public TicketWatcherAddedEventRest() : base(TicketEventType.TicketWatcherAdded) { }

        [Required]
        public User Watcher { get; set; }
    }
}
