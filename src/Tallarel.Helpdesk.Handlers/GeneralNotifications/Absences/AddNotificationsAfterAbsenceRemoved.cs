/*
 * Handles AbsenceRemoved in three ordered steps. It removes the view of the event's absence,
 * creates notifications from the whole event, and then calls SaveChanges once for both.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Absences;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Absences
{
    public class AddNotificationsAfterAbsenceRemoved : IHandle<AbsenceRemoved>
    {
        private readonly AbsenceRemovedNotificationsGenerator _generator;

        private readonly IAbsenceViewService _absenceViewService;

        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterAbsenceRemoved(
            AbsenceRemovedNotificationsGenerator generator,
            IAbsenceViewService absenceViewService,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _absenceViewService = absenceViewService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(AbsenceRemoved domainEvent)
        {
            // The view is removed before notifications are generated; if either step throws,
            // SaveChanges is never reached.
            _absenceViewService.RemoveAbsenceView(domainEvent.Absence);
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
