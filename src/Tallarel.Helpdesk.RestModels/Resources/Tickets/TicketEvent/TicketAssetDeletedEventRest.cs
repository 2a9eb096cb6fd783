/*
 * Holds the REST shape of an asset-deleted ticket event: the constructor fixes the event type, and
 * both the asset DTO and the viewer's access flag are required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.FixedAssets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketAssetDeletedEventRest : TicketEventRest
    {
        public TicketAssetDeletedEventRest() : base(TicketEventType.TicketAssetDeleted) { }

        [Required]
        public FixedAssetDto Asset { get; set; }

        [Required]
        public bool HasAccess { get; set; }
    }
}
