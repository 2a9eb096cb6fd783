/*
 * Picks a subject-change notifications generator from the event's origin type, user or automation,
 * and saves the unit of work once afterwards. An event from any other origin type leaves through
 * the default branch, with nothing generated and nothing saved.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.GeneralNotifications;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketSubjectChanged : IHandle<TicketSubjectChanged>
    {
        private readonly TicketSubjectChangedByUserNotificationsGenerator _byUserGenerator;
        private readonly TicketSubjectChangedByAutomationNotificationsGenerator _byAutomationGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketSubjectChanged(TicketSubjectChangedByUserNotificationsGenerator byUserGenerator,
                                                         TicketSubjectChangedByAutomationNotificationsGenerator byAutomationGenerator,
                                                         IUnitOfWork unitOfWork)
        {
            _byUserGenerator = byUserGenerator;
            _byAutomationGenerator = byAutomationGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketSubjectChanged domainEvent)
        {
            // One generator runs per event; the two branches never both run.
            switch (domainEvent.Origin.Type)
            {
                case OriginType.User:
                    _byUserGenerator.CreateNotifications(domainEvent);
                    break;
                case OriginType.Automation:
                    _byAutomationGenerator.CreateNotifications(domainEvent);
                    break;
                default:
                    // Returning instead of breaking keeps the save below from running for
                    // unrecognised origins.
                    return;
            }

            // One save covers whichever generator ran, after it has finished.
            _unitOfWork.SaveChanges();
        }
    }
}
