/*
 * Records a typed link from a source ticket to a target ticket, with the user who made it, an
 * optional note, a creation time and a soft-delete flag.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public class TicketLink : IEntity<Guid>
    {
        public TicketLink(User user, TicketLinkType linkType, Ticket source, Ticket target, string note = null)
            : this()
        {
            Id = Guid.NewGuid();
            // Reads DateTime.UtcNow directly, not the SystemTime clock that Ticket uses.
            CreationDate = DateTime.UtcNow;
            User = user;
            Type = linkType;
            Source = source;
            Target = target;
            Note = note;
        }

        protected TicketLink() { }

        public DateTime CreationDate { get; set; }

        public bool Deleted { get; set; }

        public Guid Id { get; set; }

        public string Note { get; set; }

        public virtual Ticket Source { get; set; }

        public virtual Ticket Target { get; set; }

        public TicketLinkType Type { get; set; }

        public virtual User User { get; set; }
    }
}
