/*
 * Persistence contract for Absence entities keyed by Guid: add them, read them by key, all
 * together or through filters with ordering, update them through AbsenceUpdater, and remove them
 * by key.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.AbsencePlanner
{
	public interface IAbsenceRepository :
		IAddingRepository<Guid, Absence>,
		IReadingRepository<Guid, Absence>,
		IReadingAllRepository<Guid, Absence>,
		IReadingWithFiltersRepository<Absence>,
		IReadingWithFiltersAndOrderingRepository<Guid, Absence>,
		IUpdatingRepository<Guid, Absence, AbsenceUpdater>,
		IRemovingRepository<Guid>
	{
	}
}
