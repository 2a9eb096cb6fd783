/*
 * Handles AbsenceEnded by passing the whole event to the absence-ended notifications generator and
 * then calling SaveChanges on the unit of work. The save runs only if CreateNotifications returns
 * without throwing.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Absences;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Absences
{
    public class AddNotificationsAfterAbsenceEnded : IHandle<AbsenceEnded>
    {
        private readonly AbsenceEndedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterAbsenceEnded(
            AbsenceEndedNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(AbsenceEnded domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
