/*
 * Deletes an absence that has not yet started, after checking that the caller is an administrator
 * or the agent who is absent. A started absence is refused with ForbiddenException.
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
    public interface IAbsenceRemovalService
    {
        void Remove(Guid absenceId);
    }

    public class AbsenceRemovalService : IAbsenceRemovalService
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly IOriginContext _originContext;

        public AbsenceRemovalService(IAbsenceRepository absenceRepository, IOriginContext originContext)
        {
            _absenceRepository = absenceRepository;
            _originContext = originContext;
        }

        public void Remove(Guid absenceId)
        {
            var absence = _absenceRepository.Get(absenceId);
            User user = _originContext.CurrentUser();
            // Same rule as finishing: administrators for any absence, agents only for their
            // own.
            Require.IsTrue(user.UserRoleHd == UserRoleHd.Admin || (user.UserRoleHd == UserRoleHd.Agent && absence.AbsentUser.Id == user.Id), () => new ForbiddenException());
            // The start must be strictly later than now. An absence starting at this exact moment
            // counts as started and cannot be deleted.
            Require.IsTrue(absence.StartDate > DateTime.UtcNow, () => new ForbiddenException());
            _absenceRepository.Delete(absence.Id);
        }
    }
}
