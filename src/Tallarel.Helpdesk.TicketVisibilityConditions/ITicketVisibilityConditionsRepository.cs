/*
 * Joins the removing and range-removing contracts for ticket visibility conditions keyed by Guid,
 * and declares no members of its own.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public interface ITicketVisibilityConditionsRepository :
		IRemovingRepository<Guid>,
		IRemovingRangeRepository<Guid, TicketVisibilityCondition> {
	}
}
