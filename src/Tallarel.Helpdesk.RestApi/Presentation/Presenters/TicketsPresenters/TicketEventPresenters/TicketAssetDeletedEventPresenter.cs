/*
 * Builds the REST model for an asset-deleted ticket event. ToBaseRest copies the shared event
 * fields, then the asset's DTO is attached and a flag records whether the current origin user may
 * access that asset. The asset comes from the event when it is already loaded; otherwise it is
 * looked up by id in the device context.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DevicesAndDepartments;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
    public class TicketAssetDeletedEventPresenter : IPresenter<TicketAssetDeletedEvent, TicketAssetDeletedEventRest>
    {
        private readonly IOriginContext _originContext;
        private readonly IDeviceContext _context;

        public TicketAssetDeletedEventPresenter(IOriginContext originContext, IDeviceContext context)
        {
            _originContext = originContext;
            _context = context;
        }

        public TicketAssetDeletedEventRest Present(TicketAssetDeletedEvent presentable)
        {
            var user = _originContext.Origin.User;
            // The lookup by FixedAssetId runs only when the event's FixedAsset property is null.
            var device = presentable.FixedAsset ?? _context.FixedAssets.Find(presentable.FixedAssetId);

            var result = presentable.ToBaseRest<TicketAssetDeletedEvent, TicketAssetDeletedEventRest>();
            result.Asset = device.ToDto();
            result.HasAccess = user.HasAccessToAsset(device);

            return result;
        }
    }
}
