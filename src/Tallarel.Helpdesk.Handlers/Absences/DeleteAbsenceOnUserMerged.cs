/*
 * Handles a user-account merge by passing the event's MergedUserId to DeleteFutureAbsences,
 * inherited from DeleteAbsenceHandler.
 */
namespace Tallarel.Helpdesk.Handlers.Absences
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.AbsencePlanner;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class DeleteAbsenceOnUserMerged : DeleteAbsenceHandler, IHandle<UserAccountMerged>
    {
        /// <summary>
        /// The repository and unit of work go straight to the base class, which does the deleting.
        /// </summary>
        public DeleteAbsenceOnUserMerged(IAbsenceRepository absenceRepository, IUnitOfWork unitOfWork)
            : base(absenceRepository, unitOfWork)
        {
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            this.DeleteFutureAbsences(domainEvent.MergedUserId);
        }
    }
}
