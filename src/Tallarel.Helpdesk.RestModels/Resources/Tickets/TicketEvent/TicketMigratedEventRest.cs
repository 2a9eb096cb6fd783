using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    /// <summary>
    /// History entry for a migrated ticket, carrying its subject.
    /// </summary>
    public class TicketMigratedEventRest : TicketEventRest
    {
        public TicketMigratedEventRest() : base(TicketEventType.TicketMigrated) { }

        [Required]
        public string Subject { get; set; }
    }
}
