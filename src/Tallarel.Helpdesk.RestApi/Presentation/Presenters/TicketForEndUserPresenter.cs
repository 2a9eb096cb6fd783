/*
 * Builds the end user's view of a ticket, like the agent presenter but without priority, finish
 * date, working time and related device. Attachments are mapped through the injected file
 * presenter. The updated-since-last-read flag comes from a service that is queried on every call.
 */
using System.Linq;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.RestModels.Resources;
using DomainFile = Tallarel.Helpdesk.DomainModel.Files.File;
using DomainTicket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    public class TicketForEndUserPresenter : IPresenter<DomainTicket, TicketForEndUser>
    {
        private readonly IPresenter<DomainFile, File> _filePresenter;

        private readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;

        public TicketForEndUserPresenter(IPresenter<DomainFile, File> filePresenter, ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService)
        {
            _filePresenter = filePresenter;
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
        }

        public TicketForEndUser Present(DomainTicket ticket)
        {
            // LastUpdateDate is filled from LastUpdateDateForEndUser, so this view can show a
            // different time than the agent view. As there, a null Assignee or attachment
            // collection is handled, while a null Category, Requester or CreatorUser throws.
            TicketForEndUser presentable = new TicketForEndUser
            {
                AssigneeId = ticket.Assignee?.Id,
                Attachments = (ticket.Attachments ?? new DomainFile[0])
                    .Select(_filePresenter.Present)
                    .ToList(),
                CategoryId = ticket.Category.Id.ToString(),
                CreationDate = ticket.CreationDate,
                StartDate = ticket.StartDate,
                Description = ticket.Description,
                DisplayId = ticket.DisplayId,
                Id = ticket.Id.ToString(),
                LastUpdateDate = ticket.LastUpdateDateForEndUser,
                RequesterId = ticket.Requester.Id,
                CreatorUserId = ticket.CreatorUser.Id,
                Status = ticket.Status.ToString(),
                Subject = ticket.Subject,
                UpdatedSinceLastRead = _ticketUpdatedSinceLastReadService.UpdatedSinceLastRead(ticket)
            };
            return presentable;
        }
    }
}
