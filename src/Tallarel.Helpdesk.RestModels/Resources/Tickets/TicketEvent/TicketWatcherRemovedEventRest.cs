/*
 * Mirrors the watcher-added model for a removal, with the same required Watcher member and its own
 * fixed event type.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketWatcherRemovedEventRest : TicketEventRest
    {
        public TicketWatcherRemovedEventRest() : base(TicketEventType.TicketWatcherRemoved) { }

        [Required]
        public User Watcher { get; set; }
    }
}
