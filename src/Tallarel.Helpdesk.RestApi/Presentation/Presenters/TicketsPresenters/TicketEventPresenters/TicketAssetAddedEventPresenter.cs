/*
 * Turns a domain asset-added ticket event into its REST model. The user from the injected origin
 * context is passed to the event's own ToRest extension.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
    public class TicketAssetAddedEventPresenter : IPresenter<TicketAssetAddedEvent, TicketAssetAddedEventRest>
    {
        private readonly IOriginContext _originContext;

        public TicketAssetAddedEventPresenter(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        public TicketAssetAddedEventRest Present(TicketAssetAddedEvent presentable)
        {
            // The origin user is read on each call rather than captured in the constructor.
            return presentable.ToRest(_originContext.Origin.User);
        }
    }
}
