using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets.Approval;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.HelpDesk.Handle.DomainEvents.Tickets.Approval
{
    /// <summary>
    /// Notifies the people of a ticket's approval path when it changes: a former approver whose
    /// place or decision went, the approvers whose turn it is, and, once the path has a final
    /// decision, the requester, assignee and watchers. Each generator decides itself whether the
    /// event concerns it.
    /// </summary>
    public class TicketApprovePathEventHandler : IHandle<TicketApprovePathEvent>
    {
        private readonly TicketAwaitsYourApprovalNotificationGenerator _awaitsYourApprovalGenerator;
        private readonly TicketApprovalDecisionNotificationGenerator _decisionGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public TicketApprovePathEventHandler(TicketAwaitsYourApprovalNotificationGenerator awaitsYourApprovalGenerator,
            TicketApprovalDecisionNotificationGenerator decisionGenerator,
            IUnitOfWork unitOfWork)
        {
            _awaitsYourApprovalGenerator = awaitsYourApprovalGenerator;
            _decisionGenerator = decisionGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketApprovePathEvent domainEvent)
        {
            if (domainEvent.OldPosition != null)
                _awaitsYourApprovalGenerator.CreateWithdrawnNotifications(domainEvent);

            _awaitsYourApprovalGenerator.CreateFirstNotifications(domainEvent);

            if (domainEvent.FinalDecisionTicketEventId != null)
                _decisionGenerator.CreateNotifications(domainEvent);

            _unitOfWork.SaveChanges();
        }
    }
}
