/*
 * Saves new tickets. A ticket added through AddTicket is also marked read and, if it has an
 * enabled assignee, an assignee filter is registered for that user. CreateIssueTicket builds a
 * ticket for the current user from a message and attachments, with a translated title and the
 * default category and priority, and saves it without those extra steps.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Resources.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Application.Tickets
{
	public class TicketAddingService : ITicketAddingService
	{
		private readonly IFilterService _filterService;
		private readonly ITicketMarkingAsReadService _ticketMarkingAsReadService;
		private readonly ITicketRepository _ticketRepository;
        private readonly ICategoryRepository _categoryRepository;
		private readonly IPriorityRepository _priorityRepository;
        private readonly ITranslationServiceProvider _translationServiceProvider;
        public TicketAddingService(ITicketRepository ticketRepository,
			ITicketMarkingAsReadService ticketMarkingAsReadService,
			IFilterService filterService,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
			ITranslationServiceProvider translationServiceProvider
			)
		{
			_ticketRepository = ticketRepository;
			_ticketMarkingAsReadService = ticketMarkingAsReadService;
			_filterService = filterService;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
			_translationServiceProvider = translationServiceProvider;
		}

		public Ticket AddTicket(Ticket ticket)
		{
			// Saving comes first. The read marking that follows is given only ticket.Id.
			_ticketRepository.Add(ticket);
			_ticketMarkingAsReadService.MarkTicketAsRead(ticket.Id);
			// Disabled assignees get no filter, and a null assignee is skipped by the first check.
			if (ticket.Assignee != null && ticket.Assignee.Enabled)
			{
				_filterService.AddFilter(new TicketAssigneeFilter(ticket.Assignee));
			}
			return ticket;
		}

		public Ticket CreateIssueTicket(string message, IList<File> attachments, User currentUser)
        {
			// Result blocks until the translation task completes, which keeps this method
			// synchronous.
			var title = _translationServiceProvider.GetTranslationService().GetTranslation("General.ChatIssue.TicketTitle").Result;
            var ticket = new Ticket(currentUser, currentUser, title, message,
                _categoryRepository.Default, _priorityRepository.Default);
            // attachments must not be null, and an empty list simply adds none. Each file goes
            // into the ticket before it is saved.
            foreach (var file in attachments)
            {
                ticket.Attachments.Add(file);
            }

            _ticketRepository.Add(ticket);
            return ticket;
        }
	}
}
