/*
 * Builds the end-user view of a ticket from a domain ticket, including its files, fixed assets and
 * merge link. Most fields are copied straight across. The others come from injected presenters for
 * category, files and custom fields, and from a service that tells whether the ticket changed
 * since it was last read. A merging service's merged event for the ticket id becomes the
 * MergedWith link. Each fixed asset is paired with an access flag for the user held by the origin
 * context.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using File = Tallarel.Helpdesk.RestModels.Resources.Files.File;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public class TicketForEndUserWithAttachmentsPresenter : IPresenter<Ticket, TicketForEndUserWithAttachments>
    {
        private readonly IPresenter<Category, CategoryWithCategoryFolder> _categoryPresenter;
        private readonly IPresenter<DomainModel.Files.File, File> _filePresenter;
        private readonly IPresenter<DomainModel.TicketEvents.TicketMergedWithAnotherEvent, MergedToAnotherTicketLink>  _mergedToAnotherTicketLinkPresenter;
        private readonly ITicketMergingService _ticketMergingService;
        /// <summary>
        /// Supplies the UpdatedSinceLastRead flag for each presented ticket.
        /// </summary>
        private readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;
        private readonly IPresenter<Ticket, TicketCustomFieldsModel> _ticketCustomFieldsPresenter;
        /// <summary>
        /// Supplies the current user for the per-asset access checks.
        /// </summary>
        private readonly IOriginContext _originContext;

        public TicketForEndUserWithAttachmentsPresenter(IPresenter<DomainModel.Files.File, File> filePresenter, IPresenter<Category, CategoryWithCategoryFolder> categoryPresenter, ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService, ITicketMergingService ticketMergingService, IPresenter<DomainModel.TicketEvents.TicketMergedWithAnotherEvent, MergedToAnotherTicketLink> mergedToAnotherTicketLinkPresenter, IPresenter<Ticket, TicketCustomFieldsModel> ticketCustomFieldsPresenter, IOriginContext originContext)
        {
            _filePresenter = filePresenter;
            _categoryPresenter = categoryPresenter;
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
            _ticketMergingService = ticketMergingService;
            _mergedToAnotherTicketLinkPresenter = mergedToAnotherTicketLinkPresenter;
            _ticketCustomFieldsPresenter = ticketCustomFieldsPresenter;
            _originContext = originContext;
        }

        public TicketForEndUserWithAttachments Present(Ticket ticket)
        {
            // The user is read once up front, so every asset in the projection below is checked
            // against the same user.
            var currentUser = _originContext.Origin.User;
            // Null attachments become an empty list so both filters can run. Files with an Order
            // of zero or more become Attachments in ascending order (0, 2, 1 gives 0, 1, 2).
            // Negative ones become Images in descending order (-3, -1 gives -1, -3).
            var attachments = ticket.Attachments?.ToList() ?? new System.Collections.Generic.List<DomainModel.Files.File>();
            
            // A null Assignee stays null. LastUpdateDate takes the end-user variant of the
            // ticket's update date. HasApprovePath is true exactly when ApprovalDecisionResult is
            // set. FixedAssets are ordered by each ticket asset's Order before being paired with
            // their DTO and access flag.
            return new TicketForEndUserWithAttachments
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
                FixedAssets = ticket.TicketAssets
                    .OrderBy(x => x.Order)
                    .Select(x => new TicketFixedAssetModel
                    {
                        HasAccess = currentUser.HasAccessToAsset(x.FixedAsset),
                        Details = x.FixedAsset.ToDto()
                    })
                    .ToArray(),
                MergedWith = _mergedToAnotherTicketLinkPresenter.Present(_ticketMergingService.GetTicketMergedEvent(ticket.Id)),
                HasApprovePath = ticket.ApprovalDecisionResult != null,
                ApprovalDecisionResult = ticket.ApprovalDecisionResult
            };
        }
    }
}
