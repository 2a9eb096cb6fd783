/*
 * Records which fixed asset id was attached to a ticket, with a caller-supplied creation date and
 * true passed to the base; only this assembly can construct it.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets
{
    /// <summary>
    /// Zobrazení při událostech typu přidání majetku k tiketu
    /// </summary>
    public class TicketAssetAddedEvent : TicketEvent
    {
        internal TicketAssetAddedEvent(Origin origin, Ticket ticket, int fixedAssetId, DateTime creationDate) :
            base(origin, ticket, creationDate, TicketEventType.TicketAssetAdded, true)
        {
            FixedAssetId = fixedAssetId;
        }

        protected TicketAssetAddedEvent() { }
    }
}
