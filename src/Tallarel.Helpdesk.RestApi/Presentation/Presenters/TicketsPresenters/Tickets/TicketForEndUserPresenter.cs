/*
 * Builds the end-user view of a ticket, a narrower resource than the agent one. It leaves out
 * priority, related device, attachments, finish date, working time and the overrun metric event,
 * and it reports LastUpdateDateForEndUser in place of LastUpdateDate. It does not derive from the
 * agent base, so it holds its own category, custom-field, read-tracking, merge and origin
 * dependencies. Present reads the current user from the origin context and otherwise fills the
 * shared fields the same way the agent presenter does.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.Origins;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public class TicketForEndUserPresenter : IPresenter<Ticket, TicketForEndUser>
    {
        private readonly IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder> _categoryPresenter;
        /// <summary>
        /// Paired with _ticketMergingService: the service finds the ticket's merge event by id, and
        /// this presenter turns it into MergedWith.
        /// </summary>
        private readonly IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> _mergedToAnotherTicketLinkPresenter;
        private readonly ITicketMergingService _ticketMergingService;
        private readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;
        private readonly IPresenter<Ticket, TicketCustomFieldsModel> _ticketCustomFieldsPresenter;
        /// <summary>
        /// Source of the requesting user, whose access decides HasAccess on each listed fixed
        /// asset.
        /// </summary>
        private readonly HelpDesk.Domain.IOriginContext _originContext;

        /// <summary>
        /// Keeps only the collaborators the end-user resource needs. It takes no device, priority,
        /// metric or file presenters.
        /// </summary>
        public TicketForEndUserPresenter(
            IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder> categoryPresenter,
            ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService,
            ITicketMergingService ticketMergingService,
            IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> mergedToAnotherTicketLinkPresenter, IPresenter<Ticket,
                TicketCustomFieldsModel> ticketCustomFieldsPresenter, HelpDesk.Domain.IOriginContext originContext)
        {
            _categoryPresenter = categoryPresenter;
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
            _ticketMergingService = ticketMergingService;
            _mergedToAnotherTicketLinkPresenter = mergedToAnotherTicketLinkPresenter;
            _ticketCustomFieldsPresenter = ticketCustomFieldsPresenter;
            _originContext = originContext;
        }

        public TicketForEndUser Present(Ticket ticket)
        {
            // Taken once, so every asset in the list is checked against the same user.
            var currentUser = _originContext.Origin.User;
            // Only Assignee is null-checked; Requester and CreatorUser are converted directly.
            // FixedAssets is ordered by Order and keeps each asset's details even when HasAccess
            // is false. HasApprovePath mirrors whether ApprovalDecisionResult is set.
            return new TicketForEndUser
            {
                Assignee = ticket.Assignee == null ? null : ticket.Assignee.ToRest().AsUserExtended(),
                Category = _categoryPresenter.Present(ticket.Category),
                CreationDate = ticket.CreationDate,
                StartDate = ticket.StartDate,
                Description = ticket.GetDescription(),
                DisplayId = ticket.DisplayId,
                Id = ticket.Id.ToString(),
                LastUpdateDate = ticket.LastUpdateDateForEndUser,
                Requester = ticket.Requester.ToRest(),
                CreatorUser = ticket.CreatorUser.ToRest(),
                Status = ticket.Status,
                Subject = ticket.Subject,
                UpdatedSinceLastRead = _ticketUpdatedSinceLastReadService.UpdatedSinceLastRead(ticket),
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
