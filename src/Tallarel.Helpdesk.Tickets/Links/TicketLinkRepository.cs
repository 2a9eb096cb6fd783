/*
 * Keeps ticket links in the link context and reports each addition or removal on the event bus,
 * stamped with the current origin. Removal is soft: Delete sets the Deleted flag and leaves the
 * entity in the context. The plain Get and GetAll therefore hide deleted links, while the
 * with-deleted Get still returns them. Both Get methods are explicit interface implementations, so
 * which filter applies depends on the repository interface the caller holds.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets.Links
{
    internal class TicketLinkRepository : ITicketLinkRepository, ITicketLinkWithDeletedRepository
    {
        private readonly ITicketLinkContext _ticketLinkContext;
        private readonly IOriginContext _originContext;
        private readonly IEventBus _eventBus;

        public TicketLinkRepository(ITicketLinkContext ticketLinkContext, IOriginContext originContext, IEventBus eventBus)
        {
            _ticketLinkContext = ticketLinkContext;
            _originContext = originContext;
            _eventBus = eventBus;
        }

        public void Add(TicketLink newTicketLink)
        {
            // The added event carries the new link's Id, so the Id must already be set on the
            // entity when it is passed in.
            _ticketLinkContext.TicketLinks.Add(newTicketLink);

            _eventBus.Trigger(new TicketLinkChanged(
                ticketLinkId: newTicketLink.Id, 
                origin: _originContext.Origin, 
                linkType: LinkType.Added
            ));
        }

        public void Delete(Guid pkey)
        {
            var ticketLinkToRemove = _ticketLinkContext.TicketLinks.Find(pkey);
            // The link is only flagged, not removed, so it can still be read through the
            // with-deleted Get.
            ticketLinkToRemove.Deleted = true;

            _eventBus.Trigger(new TicketLinkChanged(
                ticketLinkId: pkey,
                origin: _originContext.Origin,
                linkType: LinkType.Removed 
            ));
        }

        TicketLink IReadingRepository<Guid, TicketLink>.Get(Guid pkey)
        {
            var ticketLink = _ticketLinkContext.TicketLinks.Find(pkey);

            // A soft-deleted link is reported the same way as one that does not exist at all.
            if (ticketLink == null || ticketLink.Deleted)
            {
                throw new NotFoundException<TicketLink>();
            }

            return ticketLink;
        }

        TicketLink IReadingRepositoryWithDeleted<Guid, TicketLink>.Get(Guid pkey)
        {
            var ticketLink = _ticketLinkContext.TicketLinks.Find(pkey);

            // Only a missing link fails here; a link flagged Deleted is returned as is.
            if (ticketLink == null)
            {
                throw new NotFoundException<TicketLink>();
            }

            return ticketLink;
        }

        public IQueryable<TicketLink> GetAll()
        {
            // Deleted links are left out and the rest come oldest first; the result stays a query,
            // so callers can add filters before it runs.
            return _ticketLinkContext.TicketLinks.Where(l => !l.Deleted).OrderBy(l => l.CreationDate);
        }
    }
}
