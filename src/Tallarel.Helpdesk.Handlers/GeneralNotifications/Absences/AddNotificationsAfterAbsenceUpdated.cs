/*
 * Handles AbsenceUpdated by passing the whole event to the absence-updated notifications generator
 * and then calling SaveChanges on the unit of work. The save runs only if CreateNotifications
 * returns without throwing.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Absences;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Absences
{
    public class AddNotificationsAfterAbsenceUpdated : IHandle<AbsenceUpdated>
    {
        private readonly AbsenceUpdatedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterAbsenceUpdated(
            AbsenceUpdatedNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(AbsenceUpdated domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
