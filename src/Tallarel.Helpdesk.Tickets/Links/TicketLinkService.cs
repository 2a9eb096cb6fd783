/*
 * Creates, lists and deletes links between two tickets and records a link-changed event on each
 * ticket of the pair. Duplicate checks and lookups treat links as undirected, so a ticket matches
 * as either the source or the target. Add and Remove load both tickets through the repository that
 * also returns deleted tickets. They append the events to each ticket's Events collection before
 * the link itself is stored or deleted, taking the origin from the injected origin context.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using IOriginContext = Tallarel.HelpDesk.Domain.IOriginContext;

namespace Tallarel.Helpdesk.Tickets.Links
{
    internal class TicketLinkService : ITicketLinkService
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketLinkRepository _ticketLinkRepository;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;

        public TicketLinkService(ITicketLinkRepository ticketLinkRepository, ITicketRepositoryWithDeleted ticketRepository, IOriginContext originContext)
        {
            _ticketLinkRepository = ticketLinkRepository;
            _ticketRepository = ticketRepository;
            _originContext = originContext;
        }

        public void Add(TicketLink ticketLink)
        {
            // The check compares ids, not references, so a link whose two ends are different
            // objects for the same ticket is still refused as a self-link.
            Require.IsTrue<ArgumentException<TicketLink>>(ticketLink.Source.Id != ticketLink.Target.Id, () => new ArgumentException<TicketLink>("Cannot link ticket with itself"));
            // The duplicate test checks both directions, so adding B to A is refused when a link
            // from A to B already exists.
            Require.IsFalse<ArgumentException<TicketLink>>(_ticketLinkRepository.GetAll().Any(IsTicketAlreadyLinked(ticketLink)), () => new ArgumentException<TicketLink>("Link already exist"));

            var source = _ticketRepository.Get(ticketLink.Source.Id);
            var target = _ticketRepository.Get(ticketLink.Target.Id);

            // Both tickets get an Added event stamped with the link's own creation date rather
            // than the current time.
            source.Events.Add(new TicketLinkChangedEvent(_originContext.Origin, source, ticketLink, LinkType.Added, ticketLink.CreationDate));
            target.Events.Add(new TicketLinkChangedEvent(_originContext.Origin, target, ticketLink, LinkType.Added, ticketLink.CreationDate));

            _ticketLinkRepository.Add(ticketLink);
        }

        public IQueryable<TicketLink> Get(Ticket ticket)
        {
            // Returns a query that has not yet run, covering every link that has the ticket at
            // either end.
            return _ticketLinkRepository.GetAll().Where(l => l.Source.Id == ticket.Id || l.Target.Id == ticket.Id);
        }

        public void Remove(Ticket ticket, Guid id, bool addEvents)
        {
            // The link must exist and must have the given ticket at one of its ends. An id that
            // belongs to another ticket's link is refused even though the link exists.
            Require.IsTrue<ArgumentException<TicketLink>>(_ticketLinkRepository.GetAll().Any(l => l.Id == id && (l.Source.Id == ticket.Id || l.Target.Id == ticket.Id)), () => new ArgumentException<TicketLink>("Ticket does not contain specific link"));

            var link = _ticketLinkRepository.Get(id);
            var source = _ticketRepository.Get(link.Source.Id);
            var target = _ticketRepository.Get(link.Target.Id);

            // With addEvents false the link is deleted with no Removed event on either ticket.
            // When events are added, they are stamped with the current UTC time.
            if (addEvents)
            {
                source.Events.Add(new TicketLinkChangedEvent(_originContext.Origin, source, link, LinkType.Removed, DateTime.UtcNow));
                target.Events.Add(new TicketLinkChangedEvent(_originContext.Origin, target, link, LinkType.Removed, DateTime.UtcNow));
            }

            _ticketLinkRepository.Delete(id);
        }

        private Expression<Func<TicketLink, bool>> IsTicketAlreadyLinked(TicketLink ticketLink)
        {
            // && binds tighter than ||, so this matches a link in the same direction or in the
            // reversed direction.
            return l => l.Source.Id == ticketLink.Source.Id && l.Target.Id == ticketLink.Target.Id || l.Source.Id == ticketLink.Target.Id && l.Target.Id == ticketLink.Source.Id;
        }
    }
}
