/*
 * Validates and stores a new absence, then gives the absent user's other upcoming absences the new
 * absence's color. Add runs every check before writing: the caller's role, a start date clamped to
 * the present, a positive duration, non-end-user absent and replacement users, and no time clash
 * for either user. The clash test lives in the _isUserBusy expression, which IsUserAvailable
 * passes to the repository query. Only after the repository Add does the color step issue one
 * Update per other absence.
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
    public interface IAbsenceAddingService
    {
        void Add(Absence newAbsence);
    }

    public class AbsenceAddingService : IAbsenceAddingService
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Matches absences of the given user whose interval meets [startDate, endDate): the new
        /// start falls inside one, the new end falls inside one, or the new range covers one.
        /// Intervals that only touch do not clash. For example, an existing 10:00–12:00 absence and
        /// a new 12:00–14:00 one fail all three tests.
        /// </summary>
        private readonly Func<User, DateTime, DateTime, Expression<Func<Absence, bool>>> _isUserBusy = (user, startDate, endDate) => a => a.AbsentUser.Id == user.Id
                                                    && ((startDate >= a.StartDate && startDate < a.EndDate)
                                                    || (endDate > a.StartDate && endDate <= a.EndDate)
                                                    || (startDate <= a.StartDate && endDate >= a.EndDate));

        public AbsenceAddingService(IAbsenceRepository absenceRepository, IOriginContext originContext)
        {
            _absenceRepository = absenceRepository;
            _originContext = originContext;
        }

        public void Add(Absence newAbsence)
        {
            Require.IsFalse(_originContext.CurrentUser().UserRoleHd == UserRoleHd.EndUser,
                () => new ArgumentException<Absence>("end user cannot add absence"));
            // Clamping comes before the duration check. A start of yesterday with an end one hour
            // ahead becomes now and passes, while an absence whose end is already past is rejected
            // below.
            newAbsence.StartDate = newAbsence.StartDate < DateTime.UtcNow
                ? DateTime.UtcNow
                : newAbsence.StartDate;
            Require.IsTrue(newAbsence.EndDate > newAbsence.StartDate,
                () => new ArgumentException<Absence>("absence end date cannot be earlier than start date"));
            Require.NotEmpty(newAbsence.ReplacementUser,
                () => new ArgumentException<Absence>("absence replacement user cannot be null or empty"));
            Require.NotEmpty(newAbsence.AbsentUser,
                () => new ArgumentException<Absence>("absence absent user cannot be null or empty"));
            Require.IsFalse(newAbsence.ReplacementUser.UserRoleHd == UserRoleHd.EndUser,
                () => new ArgumentException<Absence>("absence replacement user cannot have end user roleHd"));
            Require.IsFalse(newAbsence.AbsentUser.UserRoleHd == UserRoleHd.EndUser,
                () => new ArgumentException<Absence>("absence absent user cannot have end user roleHd"));
            // Each user is checked only against absences where that user is the absent one. A
            // replacement who is away in this range causes ForbiddenException.
            Require.IsTrue(IsUserAvailable(newAbsence.ReplacementUser, newAbsence.StartDate, newAbsence.EndDate),
                () => new ForbiddenException());
            Require.IsTrue(IsUserAvailable(newAbsence.AbsentUser, newAbsence.StartDate, newAbsence.EndDate),
                () => new ForbiddenException());
            if (newAbsence.ReplacementUser == null)
            {
                Require.IsTrue(!newAbsence.AccessToAbsentUserTickets,
                    () => new ArgumentException<Absence>("AccessToAbsentUserTickets can't be true when no replacement user set"));
            }

            _absenceRepository.Add(newAbsence);
            // This runs after the Add, and the new absence is left out by its Id. Every other
            // absence of the same absent user that has not yet ended is selected, whether or not
            // its dates meet the new one's.
            var overlappingAbsences = _absenceRepository.GetAll().Where(a => a.AbsentUser.Id == newAbsence.AbsentUser.Id
                                                                             && a.Id != newAbsence.Id
                                                                             && a.EndDate >
                                                                             DateTime.UtcNow).ToList();

            foreach (var absence in overlappingAbsences)
            {
                _absenceRepository.Update(new AbsenceUpdater
                {
                    Id = absence.Id,
                    Color = newAbsence.Color
                });
            }
        }

        private bool IsUserAvailable(User user, 
            DateTime startDate, DateTime endDate)
        {
            return !_absenceRepository.GetAll().Any(_isUserBusy(user, startDate, endDate));
        }
    }
}
