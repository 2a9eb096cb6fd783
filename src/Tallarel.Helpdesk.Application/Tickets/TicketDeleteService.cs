/*
 * Deletes a batch of tickets by id through the repository, one at a time, and returns the ids that
 * could not be deleted together with the kind of error each raised. A failure on one id does not
 * stop the remaining deletions.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;
    using System.Collections.Generic;

    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.DomainModel.Origins;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.RestModels.Resources.Tickets;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.nVision.Web.DomainCore.Repository;
    using Tallarel.nVision.Web.Exceptions;

    /// <inheritdoc />
    public class TicketDeleteService : ITicketDeleteService
    {
        private readonly ITicketRepository _ticketRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketDeleteService"/> class.
        /// </summary>
        /// <param name="ticketRepository">The ticket repository.</param>
        public TicketDeleteService(ITicketRepository ticketRepository)
        {
            this._ticketRepository = ticketRepository;
        }

        /// <inheritdoc />
        public IEnumerable<TicketGroupProcessingErrors> DeleteMultipleTicketsWithPresent(IEnumerable<Guid> ids)
        {
            // Empty when every id was deleted; a duplicate id is attempted once per occurrence.
            var errors = new List<TicketGroupProcessingErrors>();

            foreach (var id in ids)
            {
                try
                {
                    // Any exception thrown here is caught below, whatever its type.
                    this._ticketRepository.Delete(id);
                }
                catch (Exception e)
                {
                    // The innermost exception's type name is reported without any generic arity
                    // suffix, so NotFoundException`1 becomes NotFoundException.
                    errors.Add(new TicketGroupProcessingErrors
                    {
                        TicketId = id.ToString(),
                        ErrorType = e.GetBaseException().GetType().Name.Split('`')[0]
                    });

                    continue;
                }
            }

            return errors;
        }
    }
}
