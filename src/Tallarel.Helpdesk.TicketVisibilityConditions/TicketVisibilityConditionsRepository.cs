/*
 * Removes ticket visibility conditions from the settings context, either one by id or a given
 * batch. Neither method calls save on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public class TicketVisibilityConditionsRepository : ITicketVisibilityConditionsRepository {
		private readonly ITicketVisibilitySettingsContext _ticketVisibilitySettingsContext;

		public TicketVisibilityConditionsRepository(ITicketVisibilitySettingsContext ticketVisibilitySettingsContext) {
			_ticketVisibilitySettingsContext = ticketVisibilitySettingsContext;
		}

		public void Delete(Guid pkey) {
			// First throws when no condition has this id, so deleting an unknown id fails instead
			// of doing nothing.
			_ticketVisibilitySettingsContext.TicketVisibilityConditions.Remove(_ticketVisibilitySettingsContext.TicketVisibilityConditions.First(c => c.Id == pkey));
		}

		public void RemoveRange(IEnumerable<TicketVisibilityCondition> entities) {
			_ticketVisibilitySettingsContext.TicketVisibilityConditions.RemoveRange(entities);
		}
	}
}
