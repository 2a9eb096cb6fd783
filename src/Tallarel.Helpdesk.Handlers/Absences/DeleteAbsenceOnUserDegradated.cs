/*
 * Reacts to user role change events: when the new role is end user, it cuts the user's running
 * absence short at the current time and deletes later ones, using the base class logic, which also
 * commits the changes.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Absences
{
    public class DeleteAbsenceOnUserDegradated : DeleteAbsenceHandler, IHandle<UserRoleChanged>
    {
        public DeleteAbsenceOnUserDegradated(IAbsenceRepository absenceRepository, IUnitOfWork unitOfWork) : base(
            absenceRepository, unitOfWork)
        {
        }

        public void Handle(UserRoleChanged domainEvent)
        {
            // Only a change to the end-user role triggers cleanup; other role changes keep
            // absences.
            if (domainEvent.NewUserRoleHd == UserRoleHd.EndUser)
            {
                // The base method calls SaveChanges itself, so this handler needs no further
                // persistence step.
                DeleteFutureAbsences(domainEvent.UserId);
            }
        }
    }
}
