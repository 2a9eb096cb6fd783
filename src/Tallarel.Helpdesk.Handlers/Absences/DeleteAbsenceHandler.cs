/*
 * Shortens a user's absences at the current UTC time. It fetches the absences that the filters
 * select for the user, cuts short the one that has already started, and deletes the others. All
 * changes are committed in a single unit-of-work save.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Absences
{
    public abstract class DeleteAbsenceHandler
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly IUnitOfWork _unitOfWork;

        protected DeleteAbsenceHandler(IAbsenceRepository absenceRepository, IUnitOfWork unitOfWork)
        {
            _absenceRepository = absenceRepository;
            _unitOfWork = unitOfWork;
        }

        // 1) Removing absence that is in progress -> setting its end date to now
        // 2) Removing absences that will start in the future -> deleting them
        protected void DeleteFutureAbsences(int userId)
        {
            var nowDateTime = Core.Domain.Model.Utils.Time.SystemTime.UtcNow;
            var absences = _absenceRepository.Get(new IFilter<Absence>[] {new AbsentUserFilter(new[] {userId}),
                new MinEndDateFilter(nowDateTime)}).ToArray();

            // SingleOrDefault throws if more than one fetched absence has already started, so the
            // code assumes a user has at most one running absence.
            var absenceInProgress = absences.SingleOrDefault(a => a.StartDate < nowDateTime);
            var ignoreAbsenceIds = Enumerable.Empty<Guid>();
            if (absenceInProgress != null)
            {
                absenceInProgress.EndDate = nowDateTime;
                // Excluding this id keeps the shortened absence from being deleted. For example,
                // with A started and B future, A ends now and only B is deleted.
                ignoreAbsenceIds = new[] {absenceInProgress.Id};
            }

            foreach (var absenceToDeleteId in absences.Select(a => a.Id).Except(ignoreAbsenceIds))
            {
                _absenceRepository.Delete(absenceToDeleteId);
            }

            // The end-date change and the deletions are persisted together only here.
            _unitOfWork.SaveChanges();
        }
    }
}
