/*
 * Applies a batch of ticket updaters, gathers the events each one produces, and saves through the
 * unit of work once after the whole batch. A missing or closed ticket is recorded and skipped so
 * the rest still run. Any other exception propagates at once, before anything is saved.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.nVision.Web.DomainCore.Repository;
    using Tallarel.nVision.Web.Exceptions;

    /// <summary>Handles updating multiple tickets.</summary>
    public class MultipleTicketUpdateService : IMultipleTicketUpdateService
    {
        private readonly ITicketUpdateService _ticketUpdateService;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>Initializes a new instance of the <see cref="MultipleTicketUpdateService"/> class.</summary>
        /// <param name="ticketUpdateService">The ticket update service.</param>
        /// <param name="unitOfWork">The unit of work.</param>
        public MultipleTicketUpdateService(ITicketUpdateService ticketUpdateService, IUnitOfWork unitOfWork)
        {
            this._ticketUpdateService = ticketUpdateService;
            this._unitOfWork = unitOfWork;
        }

        /// <summary>Updates the ticket.</summary>
        /// <param name="updaters">The updaters.</param>
        /// <returns>Enumerable of ticket events.</returns>
        /// <exception cref="AggregateActionException">Failed to update tickets</exception>
        public IEnumerable<TicketEvent> UpdateTicket(IEnumerable<TicketUpdater> updaters)
        {
            var events = new List<TicketEvent>();
            var errors = new List<ActionException>();
            foreach (var updater in updaters)
            {
                try
                {
                    var ticketEvents = this._ticketUpdateService.UpdateTicket(updater);
                    events.AddRange(ticketEvents);
                }
                catch (Exception ex)
                {
                    // Only these two failures are treated as per-ticket; every other exception is
                    // rethrown and aborts the whole batch.
                    if (ex is NotFoundException<Ticket> || ex is TicketClosedException)
                    {
                        var id = updater.Id.ToString();
                        var exception = new ActionException("Failed to update ticket", ex, id);
                        errors.Add(exception);
                        continue;
                    }

                    throw;
                }
            }

            // Runs even when some updaters failed, so the successful updates are persisted before
            // the aggregate exception is raised.
            this._unitOfWork.SaveChanges();
            if (errors.Any())
            {
                // Tells the caller whether nothing succeeded: with three updaters, three recorded
                // errors give true and two give false.
                var isAllErrors = errors.Count == updaters.Count();
                throw new AggregateActionException(errors, isAllErrors);
            }

            // Reached only when every updater succeeded; holds all their events in updater order.
            return events;
        }
    }
}
