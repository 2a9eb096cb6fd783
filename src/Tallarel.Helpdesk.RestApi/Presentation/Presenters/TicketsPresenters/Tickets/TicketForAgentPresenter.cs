/*
 * Builds the agent-facing REST model of a ticket, without files, from a domain Ticket. Category,
 * priority, device, read state, custom fields and the metric overrun come from presenters and
 * services held by the base class. The merge link is looked up by ticket id through the merging
 * service and then passed to the merged-link presenter. Each linked fixed asset is paired with an
 * access flag computed for the caller read from the origin context. The constructor only stores
 * dependencies, and each Present call reads everything fresh from the ticket and the services.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Origins;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using ServiceLevelAgreements_IMetricConditionsChecker = Tallarel.Helpdesk.ServiceLevelAgreements.IMetricConditionsChecker;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using Device = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device;
using Priority = Tallarel.Helpdesk.DomainModel.Priority;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    /// <summary>
    /// Agent view without files. It keeps the same field set as
    /// TicketForAgentWithAttachmentsPresenter apart from Attachments, Images and
    /// TicketCategoryLock.
    /// </summary>
    public class TicketForAgentPresenter : BaseTicketForAgentPresenter, IPresenter<Ticket, TicketForAgent>
    {
        /// <summary>
        /// Receives the lookup result from the merging service as it is, with no check here. Any
        /// case where the ticket was never merged must therefore be handled by that presenter or by
        /// the service.
        /// </summary>
        private readonly IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> _mergedToAnotherTicketLinkPresenter;
        /// <summary>
        /// Read inside Present rather than at construction, so the access flags reflect whichever
        /// caller the context holds when the ticket is presented.
        /// </summary>
        private readonly HelpDesk.Domain.IOriginContext _originContext;
        /// <summary>
        /// Queried once per Present call by ticket id, so presenting a list of tickets makes one
        /// merge lookup per ticket.
        /// </summary>
        private readonly ITicketMergingService _ticketMergingService;

        /// <summary>
        /// All dependencies except the merging service, the merged-link presenter and the origin
        /// context are forwarded to the base class. Present reaches those forwarded dependencies
        /// through base members such as _categoryPresenter, _devicePresenter and
        /// GetMetricOverRunEvent.
        /// </summary>
        public TicketForAgentPresenter(
            IPresenter<Device, HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter,
            IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder> categoryPresenter,
            IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter,
            IPresenter<Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEvent, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricEvent> ticketMetricPresenter,
            ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService,
            ServiceLevelAgreements_IMetricConditionsChecker conditionsChecker,
            ITicketMergingService ticketMergingService,
            IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> mergedToAnotherTicketLinkPresenter
            , IPresenter<Ticket, TicketCustomFieldsModel> ticketCustomFieldsPresenter, HelpDesk.Domain.IOriginContext originContext)
            : base(devicePresenter, categoryPresenter, priorityPresenter, ticketMetricPresenter, ticketUpdatedSinceLastReadService, conditionsChecker,
                ticketCustomFieldsPresenter)
        {
            // Nothing is null-checked here, so a missing dependency only shows up when Present
            // first dereferences it.
            _ticketMergingService = ticketMergingService;
            _mergedToAnotherTicketLinkPresenter = mergedToAnotherTicketLinkPresenter;
            _originContext = originContext;
        }

        /// <summary>
        /// Assignee and RelatedDevice may be null and map to null; Requester, CreatorUser and
        /// TicketAssets are dereferenced unguarded, so they must be present.
        /// </summary>
        public TicketForAgent Present(Ticket ticket)
        {
            // Asset access is judged for the caller taken from the origin context, not for the
            // requester or assignee of the ticket.
            var currentUser = _originContext.Origin.User;
            // Fixed assets are sorted by their link Order, so links with Order 2, 0 and 1 come out
            // as 0, 1, 2. HasApprovePath is derived from ApprovalDecisionResult itself, so it is
            // true exactly when that nullable result has a value and the two fields cannot
            // disagree.
            return new TicketForAgent
            {
                Assignee = ticket.Assignee == null ? null : ticket.Assignee.ToRest().AsUserExtended(),
                Category = _categoryPresenter.Present(ticket.Category),
                Priority = _priorityPresenter.Present(ticket.Priority),
                CreationDate = ticket.CreationDate,
                StartDate = ticket.StartDate,
                Description = ticket.GetDescription(),
                DisplayId = ticket.DisplayId,
                Id = ticket.Id.ToString(),
                LastUpdateDate = ticket.LastUpdateDate,
                FinishDate = ticket.FinishDate,
                Requester = ticket.Requester.ToRest(),
                CreatorUser = ticket.CreatorUser.ToRest(),
                Status = ticket.Status,
                Subject = ticket.Subject,
                WorkingTime = ticket.WorkingTime,
                RelatedDevice = ticket.RelatedDevice == null ? null : _devicePresenter.Present(ticket.RelatedDevice),
                UpdatedSinceLastRead = _ticketUpdatedSinceLastReadService.UpdatedSinceLastRead(ticket),
                OverRunMetricEvent = GetMetricOverRunEvent(ticket),
                CustomFields = _ticketCustomFieldsPresenter.Present(ticket),
                FixedAssets = ticket.TicketAssets.OrderBy(x => x.Order).Select(x => new TicketFixedAssetModel
                {
                    HasAccess = currentUser.HasAccessToAsset(x.FixedAsset),
                    Details = x.FixedAsset.ToDto()
                }).ToArray(),
                MergedWith = _mergedToAnotherTicketLinkPresenter.Present(_ticketMergingService.GetTicketMergedEvent(ticket.Id)),
                HasApprovePath = ticket.ApprovalDecisionResult.HasValue,
                ApprovalDecisionResult = ticket.ApprovalDecisionResult
            };
        }
    }
}
