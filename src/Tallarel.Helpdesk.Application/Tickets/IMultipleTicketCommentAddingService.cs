/*
 * Adds several ticket comment events in one call and reports failures as
 * TicketGroupProcessingErrors rather than returning the added comments.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface IMultipleTicketCommentAddingService
    {
        IEnumerable<TicketGroupProcessingErrors> AddTicketCommentsWithPresent(IEnumerable<TicketCommentAddedEvent> comments);
    }
}
