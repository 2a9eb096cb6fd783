/*
 * Turns a domain ticket into the agent-facing resource that also carries the ticket's files.
 * Present reads the current user from the origin context once. It then fills the resource from the
 * ticket, from the presenters inherited through BaseTicketForAgentPresenter, and from its own
 * file, merge-link and custom-field collaborators. Attachments are split by the sign of their
 * Order: non-negative ones become the attachment list and negative ones the image list. The merge
 * link comes from asking the merging service for the ticket's merge event by id and handing the
 * result to the link presenter.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Files;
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
using File = Tallarel.Helpdesk.DomainModel.Files.File;
using Priority = Tallarel.Helpdesk.DomainModel.Priority;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public class TicketForAgentWithAttachmentsPresenter : BaseTicketForAgentPresenter, IPresenter<Ticket, TicketForAgentWithAttachments>
    {
        /// <summary>
        /// Used for both the attachment list and the image list, so both come out in the same file
        /// resource shape.
        /// </summary>
        private readonly IPresenter<File, Tallarel.Helpdesk.RestModels.Resources.Files.File> _filePresenter;
        private readonly IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> _mergedToAnotherTicketLinkPresenter;
        private readonly ITicketMergingService _ticketMergingService;
        /// <summary>
        /// Supplies the requesting user, whose access decides HasAccess on each fixed asset.
        /// </summary>
        private readonly HelpDesk.Domain.IOriginContext _originContext;

        /// <summary>
        /// Only the shared dependencies go to the base. The file, merge and origin collaborators
        /// are kept in this class.
        /// </summary>
        public TicketForAgentWithAttachmentsPresenter(
            IPresenter<Device, HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter,
            IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder> categoryPresenter,
            IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter,
            IPresenter<Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEvent, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricEvent> ticketMetricPresenter,
            IPresenter<File, Tallarel.Helpdesk.RestModels.Resources.Files.File> filePresenter,
            ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService,
            ServiceLevelAgreements_IMetricConditionsChecker conditionsChecker,
            ITicketMergingService ticketMergingService,
            IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> mergedToAnotherTicketLinkPresenter
            , IPresenter<Ticket, TicketCustomFieldsModel> ticketCustomFieldsPresenter, HelpDesk.Domain.IOriginContext originContext)
            : base(devicePresenter, categoryPresenter, priorityPresenter, ticketMetricPresenter, ticketUpdatedSinceLastReadService, conditionsChecker
                , ticketCustomFieldsPresenter)
        {
            _filePresenter = filePresenter;
            _ticketMergingService = ticketMergingService;
            _mergedToAnotherTicketLinkPresenter = mergedToAnotherTicketLinkPresenter;
            _originContext = originContext;
        }

        /// <summary>
        /// The agent view includes LastUpdateDate, FinishDate, WorkingTime, priority, related
        /// device and the overrun metric event, none of which the end-user presenter returns.
        /// </summary>
        public TicketForAgentWithAttachments Present(Ticket ticket)
        {
            // Read once before the resource is built, so every fixed-asset access check uses the
            // same user.
            var currentUser = _originContext.Origin.User;
            // A null attachment collection is treated as empty. ToList materialises it once, so
            // the two filters below walk the same list.
            var attachments = (ticket.Attachments ?? System.Array.Empty<File>()).ToList();
            // Example split: orders 2, 0, -1, 1, -3 give Attachments in the order 0, 1, 2 and
            // Images in the order -1, -3. Images sort descending, so the one nearest zero comes
            // first. Assignee and RelatedDevice become null when absent, while Requester and
            // CreatorUser are converted without a null check. HasApprovePath is true exactly when
            // ApprovalDecisionResult has a value, and fixed assets are listed by their Order.
            return new TicketForAgentWithAttachments
            {
                Assignee = ticket.Assignee?.ToRest().AsUserExtended(),
                Attachments = attachments
                    .Where(x => x.Order >= 0)
                    .OrderBy(x => x.Order)
                    .Select(_filePresenter.Present)
                    .ToList(),
                Images = attachments
                    .Where(x => x.Order < 0)
                    .OrderByDescending(x => x.Order)
                    .Select(_filePresenter.Present)
                    .ToList(),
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
