/*
 * Looks up merge events and merges one ticket into another by id. Merge loads both tickets, hands
 * them to the domain merge service and returns the events it produces. A missing ticket is
 * reported as an argument error naming its id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Repository;
using DomainResource = Tallarel.Helpdesk.DomainModel.Resources.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
	public class TicketMergingService : ITicketMergingService
	{
		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketMergeService _ticketMergeService;
		private readonly ITicketRepository _ticketRepository;

		public TicketMergingService(ITicketRepository ticketRepository
			, ITicketEventRepository ticketEventRepository
			, ITicketMergeService ticketMergeService
			)
		{
			_ticketRepository = ticketRepository;
			_ticketMergeService = ticketMergeService;
			_ticketEventRepository = ticketEventRepository;
		}

		public TicketMergedWithAnotherEvent GetTicketMergedEvent(Guid source)
		{
			// Returns the first merge event recorded for the source ticket, or null when none
			// exists.
			return _ticketEventRepository.GetAll().OfType<TicketMergedWithAnotherEvent>().Where(t=>t.Ticket.Id == source).FirstOrDefault();
		}

		public IEnumerable<TicketEvent> Merge(Guid source,
		                                      Guid destination,
		                                      string mergeReasonDescription)
		{
			try
			{
				var sourceTicket = _ticketRepository.Get(source);
				var destinationTicket = _ticketRepository.Get(destination);

				return _ticketMergeService.Merge(sourceTicket, destinationTicket, mergeReasonDescription);
			}
			catch (NotFoundException<Ticket> notFoundEx)
			{
				// Only NotFoundException<Ticket> from either lookup is translated here, so the
				// caller learns which id was missing. Errors from the merge itself propagate
				// unchanged.
				throw new ArgumentException<Ticket>(string.Format("Ticket {0} not found",notFoundEx.EntityId), ExceptionType.Undefined);
			}
		}
	}
}
