/*
 * Joins the adding, reading, read-all, filtering, filtered-and-ordered reading and removing
 * contracts for each user's ticket visibility settings, keyed by Guid. It declares no members of
 * its own.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public interface IUserTicketVisibilitySettingsRepository :
		IAddingRepository<Guid, UserTicketVisibilitySettings>,
		IReadingRepository<Guid, UserTicketVisibilitySettings>,
		IReadingAllRepository<Guid, UserTicketVisibilitySettings>,
		IFilteringRepository<UserTicketVisibilitySettings>,
		IReadingWithFiltersAndOrderingRepository<Guid, UserTicketVisibilitySettings>,
		IRemovingRepository<Guid> {
	}
}
