/*
 * Handles a UserRemoved event by passing the removed user's id to the inherited
 * DeleteFutureAbsences. As a result, that user's running absence ends now and the others fetched
 * are deleted.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Absences
{
    public class DeleteAbsence_AfterAbsentUserDeleted : DeleteAbsenceHandler, IHandle<UserRemoved>
    {
        public DeleteAbsence_AfterAbsentUserDeleted(IAbsenceRepository absenceRepository, IUnitOfWork unitOfWork)
            : base(absenceRepository, unitOfWork)
        {
        }

        public void Handle(UserRemoved domainEvent)
        {
            DeleteFutureAbsences(domainEvent.UserId);
        }
    }
}
