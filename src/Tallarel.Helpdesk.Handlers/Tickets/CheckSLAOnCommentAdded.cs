/*
 * Starts first-response metrics when a ticket gets its first public reply from a user who is not
 * an end user. It finds the earliest such comment on the ticket and continues only if it is the
 * comment just added. In that case it runs the running processor for each first-response metric
 * that was valid when the ticket was created. All of these runs share that comment as their
 * origin, and the changes are saved together at the end.
 */
using Tallarel.Helpdesk.Handlers.Sagas;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Linq;
using Tallarel.Core.Domain;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class CheckSLAOnCommentAdded : ISequenceElement<TicketCommentAdded>
    {
        private readonly IMetricRepository _metricRepository;
        private readonly IServiceLevelAgreementMetricRunningProcessor _serviceLevelAgreementRunningProcessor;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CheckSLAOnCommentAdded(ITicketEventRepository ticketEventRepository,
                                      IServiceLevelAgreementMetricRunningProcessor serviceLevelAgreementRunningProcessor,
                                      IMetricRepository metricRepository,
                                      IUnitOfWork unitOfWork)
        {
            _ticketEventRepository = ticketEventRepository;
            _serviceLevelAgreementRunningProcessor = serviceLevelAgreementRunningProcessor;
            _metricRepository = metricRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketCommentAdded domainEvent)
        {
            // A comment counts only if IsInternal has a value and that value is false, so comments
            // with no IsInternal value are excluded. The comment's user must be set and must not
            // have the EndUser role. Ascending order with FirstOrDefault picks the earliest such
            // comment, whatever the variable name says.
            var lastCommentFromAgent = _ticketEventRepository.GetAll()
                                                             .OfType<TicketCommentAddedEvent>()
                                                             .Where(e => e.Ticket.Id == domainEvent.TicketId && (e.IsInternal.HasValue && !e.IsInternal.Value) && e.User != null && e.User.UserRoleHd != UserRoleHd.EndUser)
                                                             .OrderBy(c => c.CreationDate)
                                                             .FirstOrDefault();

            // For example, if the first public agent comment was A and comment B is added later,
            // the earliest is still A, its id differs from B, and nothing is processed. An
            // internal comment or a comment from an end user also ends here, because it cannot be
            // the earliest match.
            if (lastCommentFromAgent == null || lastCommentFromAgent.Id != domainEvent.CommentId)
            {
                return;
            }

            var ticket = lastCommentFromAgent.Ticket;
            // Picks metrics that are valid at the ticket's creation: created on or before it and
            // not archived by then. For example, a metric archived before the ticket existed is
            // skipped. Only first-response metrics are processed.
            var metrics = _metricRepository.GetAll()
                                           .Where(m => m.CreationDate <= ticket.CreationDate && m.TimeResolveType == TimeResolveType.FirstRespond &&
                                                       (m.ArchiveDate == null || m.ArchiveDate > ticket.CreationDate))
                                           .ToList();

            // Set once, before the loop, so every metric processed below shares this comment as
            // its origin.
            _serviceLevelAgreementRunningProcessor.CurrentTicketMetricEventOrigin = new TicketCommentAddedOrigin(lastCommentFromAgent);

            foreach (var metric in metrics)
            {
                // Uses the overload that takes one metric, so only the selected first-response
                // metrics are processed rather than whatever Process(ticket) would choose.
                _serviceLevelAgreementRunningProcessor.Process(ticket, metric);
            }

            // Reached only when the new comment is the first public agent reply, even if the
            // metrics list is empty.
            _unitOfWork.SaveChanges();
        }
    }
}
