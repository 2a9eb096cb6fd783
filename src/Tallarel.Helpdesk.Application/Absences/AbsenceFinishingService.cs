/*
 * Ends a running absence early by setting its end date to the current UTC time. The caller must be
 * an administrator, or an agent who is the absent user. The absence must have started and not yet
 * ended. Each failed rule throws before the single repository update.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Application.Absences
{
    public interface IAbsenceFinishingService
    {
        void Finish(Guid absenceId);
    }

    public class AbsenceFinishingService : IAbsenceFinishingService
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly IOriginContext _originContext;

        public AbsenceFinishingService(IAbsenceRepository absenceRepository, IOriginContext originContext)
        {
            _absenceRepository = absenceRepository;
            _originContext = originContext;
        }

        public void Finish(Guid absenceId)
        {
            var absence = _absenceRepository.Get(absenceId);
            User user = _originContext.CurrentUser();
            // Administrators may finish any absence; agents only their own. Other roles are
            // always refused.
            Require.IsTrue(user.UserRoleHd == UserRoleHd.Admin || (user.UserRoleHd == UserRoleHd.Agent && absence.AbsentUser.Id == user.Id), () => new ForbiddenException());
            // Together with the next check, this accepts only an absence in progress. A future
            // absence is refused here, and removal is the path that accepts those.
            Require.IsTrue(absence.StartDate < DateTime.UtcNow,
                () => new ArgumentException<Absence>("cannot finish unstarted absence"));
            Require.IsTrue(absence.EndDate > DateTime.UtcNow,
                () => new ArgumentException<Absence>("cannot update finished absence"));
            // Only Id and EndDate are set on the updater; no other field of the absence is
            // supplied.
            _absenceRepository.Update(new AbsenceUpdater {Id = absenceId, EndDate = DateTime.UtcNow});
        }
    }
}
