/*
 * Records which fixed asset id was removed from a ticket, with a caller-supplied creation date and
 * true passed to the base; only this assembly can construct it.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets
{
    /// <summary>
    /// Zobrazení při událostech typu smazání majetku z tiketu
    /// </summary>
    public class TicketAssetDeletedEvent : TicketEvent
    {
        internal TicketAssetDeletedEvent(Origin origin, Ticket ticket, int fixedAssetId, DateTime creationDate) :
            base(origin, ticket, creationDate, TicketEventType.TicketAssetDeleted, true)
        {
            FixedAssetId = fixedAssetId;
        }

        protected TicketAssetDeletedEvent() { }
    }
}
