/*
 * Applies ticket updates and keeps assignee filters in line with current assignments. Each update
 * goes through the repository and then marks the ticket read. The batch variant runs the updates
 * one by one and gathers failures instead of stopping.
 */
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Resources.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Application.Tickets
{
	public class TicketUpdateService : ITicketUpdateService
	{
		private readonly IFilterService _filterService;
		private readonly ITicketMarkingAsReadService _ticketMarkingAsReadService;
		private readonly ITicketRepository _ticketRepository;

		public TicketUpdateService(ITicketRepository ticketRepository,
		                           ITicketMarkingAsReadService ticketMarkingAsReadService,
		                           IFilterService filterService)
		{
			_ticketRepository = ticketRepository;
			_ticketMarkingAsReadService = ticketMarkingAsReadService;
			_filterService = filterService;
		}

		public void UpdateAssigneeFilter(User newAssignee, User oldAssignee)
		{
			// Both the new and the old assignee are re-checked, because a reassignment can give
			// one user a first ticket and leave the other with none. Null or disabled users are
			// skipped.
			if (newAssignee != null && newAssignee.Enabled.Equals(true))
			{
				UpdateAssigneeFilterAddOrRemove(newAssignee);
			}
			if (oldAssignee != null && oldAssignee.Enabled.Equals(true))
			{
				UpdateAssigneeFilterAddOrRemove(oldAssignee);
			}
		}

		public IEnumerable<TicketGroupProcessingErrors> UpdateMultipleTicketsWithPresent(IEnumerable<TicketUpdater> ticketUpdaters)
		{
			var errors = new List<TicketGroupProcessingErrors>();
			foreach (var ticketUpdater in ticketUpdaters)
			{
				try
				{
					UpdateTicket(ticketUpdater);
				}
				catch (Exception e)
				{
					// The failure is recorded and the loop continues. ErrorType is the innermost
					// exception's type name with any generic arity suffix cut off, so
					// NotFoundException`1 becomes NotFoundException.
					errors.Add(new TicketGroupProcessingErrors()
					           {
						           TicketId = ticketUpdater.Id.ToString(),
						           ErrorType = e.GetBaseException().GetType().Name.Split('`')[0]
					           });
				}
			}
			return errors;
		}

		public IEnumerable<TicketEvent> UpdateTicket( TicketUpdater updater)
		{
			var events =_ticketRepository.Update(updater);
			_ticketMarkingAsReadService.MarkTicketAsRead(updater.Id);
			return events;
		}

		private void UpdateAssigneeFilterAddOrRemove(User user)
		{
			// The filter is kept while the user is assignee of at least one ticket not marked
			// Deleted, and it is removed otherwise.
			if (_ticketRepository.GetAll().Any(x => x.Assignee.Id == user.Id && !x.Deleted))
			{
				var filter = new TicketAssigneeFilter(user);
				_filterService.AddFilter(filter);
			}
			else
			{
				_filterService.RemoveAssigneeFilter(user.Id);
			}
		}
	}
}
