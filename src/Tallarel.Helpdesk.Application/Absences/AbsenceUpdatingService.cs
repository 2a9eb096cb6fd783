/*
 * Applies a partial change to a future absence; the AbsenceUpdater marks each changed field with
 * NeedsUpdate and carries its value in NewValue. Update loads the stored absence and requires it
 * to be neither started nor finished, then checks the caller's role. It then checks each supplied
 * field against its new counterpart or the stored value. Both users' availability is checked for
 * the resulting range, skipping the absence itself, before the repository update. A color change
 * is then copied to the absent user's other upcoming absences.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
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
    public interface IAbsenceUpdatingService
    {
        void Update(AbsenceUpdater updater);
    }

    public class AbsenceUpdatingService : IAbsenceUpdatingService
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// This is the same clash test as when adding, plus a.Id != currentAbsenceId. Without that
        /// term, moving a stored 1st–5th absence to 2nd–6th would clash with its own record and
        /// always be refused.
        /// </summary>
        private readonly Func<User, DateTime, DateTime, Guid, Expression<Func<Absence, bool>>> _isUserBusy = (user, startDate, endDate, currentAbsenceId) => a => a.Id != currentAbsenceId 
                                                                                                                                               && a.AbsentUser.Id == user.Id
                                                                                                                                               && ((startDate >= a.StartDate && startDate < a.EndDate)
                                                                                                                                                || (endDate > a.StartDate && endDate <= a.EndDate)
                                                                                                                                                || (startDate <= a.StartDate && endDate >= a.EndDate));

        public AbsenceUpdatingService(IAbsenceRepository absenceRepository, IOriginContext originContext)
        {
            _absenceRepository = absenceRepository;
            _originContext = originContext;
        }

        public void Update(AbsenceUpdater updater)
        {
            var absence = _absenceRepository.Get(updater.Id);
            Require.IsTrue(absence.EndDate > DateTime.UtcNow,
                () => new ArgumentException<Absence>("cannot update finished absence"));
            Require.IsTrue(absence.StartDate > DateTime.UtcNow,
                () => new ArgumentException<Absence>("cannot update started absence"));
            User user = _originContext.CurrentUser();
            // The role check follows the date checks. A caller who fails both gets the date error
            // rather than ForbiddenException.
            Require.IsTrue(user.UserRoleHd == UserRoleHd.Admin || (user.UserRoleHd == UserRoleHd.Agent && absence.AbsentUser.Id == user.Id), () => new ForbiddenException());
            if (updater.StartDate.NeedsUpdate)
            {
                Require.IsTrue(absence.StartDate > DateTime.UtcNow, 
                    () => new ArgumentException<Absence>("cannot update absence start date when absence is already started"));
                // A past start is raised to now. It must then stay before the effective end: the
                // new end when one is supplied, and the stored end otherwise.
                updater.StartDate = updater.StartDate.NewValue < DateTime.UtcNow
                    ? DateTime.UtcNow
                    : updater.StartDate.NewValue;
                Require.IsTrue(updater.StartDate < (updater.EndDate.NeedsUpdate ? updater.EndDate.NewValue : absence.EndDate),
                    () => new ArgumentException<Absence>("cannot update absence start date to later than end date"));
            }

            if (updater.EndDate.NeedsUpdate)
            {
                // The end is compared with the effective start first, then raised to now if it
                // lies in the past.
                Require.IsTrue(updater.EndDate > (updater.StartDate.NeedsUpdate ? updater.StartDate.NewValue : absence.StartDate),
                    () => new ArgumentException<Absence>("cannot update absence end date to earlier than start date"));
                updater.EndDate = updater.EndDate.NewValue < DateTime.UtcNow
                    ? DateTime.UtcNow
                    : updater.EndDate.NewValue;
            }

            // The replacement can only change before the absence starts, and end users are refused
            // just as when adding.
            if (updater.ReplacementUser.NeedsUpdate)
            {
                Require.IsTrue(absence.StartDate > DateTime.UtcNow,
                    () => new ArgumentException<Absence>("cannot update absence replacement user when absence is already started"));
                Require.IsFalse(updater.ReplacementUser.NewValue.UserRoleHd == UserRoleHd.EndUser,
                    () => new ArgumentException<Absence>("absence replacement user cannot have end user roleHd"));
            }
            // Each date passed here is new when supplied and stored otherwise. A change to only
            // one bound is therefore still checked against the other.
            Require.IsTrue(IsUserAvailable(absence.AbsentUser, 
                    updater.StartDate.NeedsUpdate ? updater.StartDate.NewValue : absence.StartDate, 
                    updater.EndDate.NeedsUpdate ? updater.EndDate.NewValue : absence.EndDate, absence.Id),
                () => new ForbiddenException());
            // The replacement, whether new or stored, must not hold an absence of its own in the
            // range. For both users, the absence under update is excluded by its Id.
            Require.IsTrue(IsUserAvailable(
                    updater.ReplacementUser.NeedsUpdate ? updater.ReplacementUser.NewValue : absence.ReplacementUser,
                    updater.StartDate.NeedsUpdate ? updater.StartDate.NewValue : absence.StartDate, 
                    updater.EndDate.NeedsUpdate ? updater.EndDate.NewValue : absence.EndDate, absence.Id),
                () => new ForbiddenException());

            _absenceRepository.Update(updater);
            // Color propagation happens only when the color changed, and only after the main
            // update. It selects every other absence of the same absent user that has not ended,
            // whatever its dates. Each one is updated with only its Id and the new color.
            if (updater.Color.NeedsUpdate)
            {
                var overlappingAbsences = _absenceRepository.GetAll().Where(a => a.AbsentUser.Id == absence.AbsentUser.Id
                                                                                   && a.Id != updater.Id
                                                                                   && a.EndDate >
                                                                                   DateTime.UtcNow).ToList();

                foreach (var overlappingAbsence in overlappingAbsences)
                {
                    _absenceRepository.Update(new AbsenceUpdater
                    {
                        Id = overlappingAbsence.Id,
                        Color = updater.Color.NewValue
                    });
                }
            }
        }

        /// <summary>
        /// Returns true when no stored absence, other than currentAbsenceId, has the given user
        /// absent over an interval that meets [startDate, endDate).
        /// </summary>
        private bool IsUserAvailable(User user, 
            DateTime startDate, DateTime endDate,
            Guid currentAbsenceId)
        {
            return !_absenceRepository.GetAll().Any(_isUserBusy(user, startDate, endDate, currentAbsenceId));
        }
    }
}
