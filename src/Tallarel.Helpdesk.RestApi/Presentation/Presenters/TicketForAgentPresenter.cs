/*
 * Builds the agent's view of a ticket from the domain ticket in one object initializer.
 * Attachments go through the injected file presenter. On every call, a separate service is asked
 * whether the ticket changed since it was last read. Unlike the end-user view, this view also
 * exposes priority, finish date, working time, related device and the plain last update date.
 */
using System.Linq;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.RestModels.Resources;
using DomainFile = Tallarel.Helpdesk.DomainModel.Files.File;
using DomainTicket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    public class TicketForAgentPresenter : IPresenter<DomainTicket, TicketForAgent>
    {
        private readonly IPresenter<DomainFile, File> _filePresenter;

        private readonly ITicketUpdatedSinceLastReadService _ticketUpdatedSinceLastReadService;

        public TicketForAgentPresenter(IPresenter<DomainFile, File> filePresenter, ITicketUpdatedSinceLastReadService ticketUpdatedSinceLastReadService)
        {
            _filePresenter = filePresenter;
            _ticketUpdatedSinceLastReadService = ticketUpdatedSinceLastReadService;
        }

        public TicketForAgent Present(DomainTicket ticket)
        {
            // A null Assignee gives a null AssigneeId, and a null attachment collection gives an
            // empty list. Category, Priority, Requester and CreatorUser are dereferenced directly,
            // so a null one throws.
            TicketForAgent presentable = new TicketForAgent
            {
                AssigneeId = ticket.Assignee?.Id,
                Attachments = (ticket.Attachments ?? new DomainFile[0])
                    .Select(_filePresenter.Present)
                    .ToList(),
                CategoryId = ticket.Category.Id.ToString(),
                PriorityId = ticket.Priority.Id.ToString(),
                CreationDate = ticket.CreationDate,
                StartDate = ticket.StartDate,
                Description = ticket.Description,
                DisplayId = ticket.DisplayId,
                Id = ticket.Id.ToString(),
                LastUpdateDate = ticket.LastUpdateDate,
                FinishDate = ticket.FinishDate,
                RequesterId = ticket.Requester.Id,
                CreatorUserId = ticket.CreatorUser.Id,
                Status = ticket.Status.ToString(),
                Subject = ticket.Subject,
                WorkingTime = ticket.WorkingTime,
                RelatedDeviceId = ticket.RelatedDeviceId,
                UpdatedSinceLastRead = _ticketUpdatedSinceLastReadService.UpdatedSinceLastRead(ticket)
            };
            return presentable;
        }
    }
}
