/*
 * Turns a domain asset-added ticket event into its REST model for one viewer: ToBaseRest builds
 * the object with the shared event fields, then the asset DTO and that viewer's access flag are
 * added.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public static class TicketAssetAddedEventRestExtensions
    {
        public static TicketAssetAddedEventRest ToRest(this TicketAssetAddedEvent @event, User currentUser)
        {
            var rest = @event.ToBaseRest<TicketAssetAddedEvent, TicketAssetAddedEventRest>(null);

            rest.Asset = @event.FixedAsset.ToDto();
            // HasAccess depends on currentUser, so the same event gives different output for
            // different users.
            rest.HasAccess = currentUser.HasAccessToAsset(@event.FixedAsset);

            return rest;
        }
    }
}
