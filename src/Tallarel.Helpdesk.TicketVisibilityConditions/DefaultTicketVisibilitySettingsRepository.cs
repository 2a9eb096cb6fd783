/*
 * Exposes the stored default ticket visibility settings as a query over the settings context's
 * DefaultTicketVisibilitySettings set. It holds no state beyond the injected context and does no
 * filtering of its own.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public class DefaultTicketVisibilitySettingsRepository : IDefaultTicketVisibilitySettingsRepository {
		private readonly ITicketVisibilitySettingsContext _ticketVisibilitySettingsContext;

		public DefaultTicketVisibilitySettingsRepository(ITicketVisibilitySettingsContext ticketVisibilitySettingsContext) {
			_ticketVisibilitySettingsContext = ticketVisibilitySettingsContext;
		}

		public IQueryable<DefaultTicketVisibilitySettings> GetAll() {
			return _ticketVisibilitySettingsContext.DefaultTicketVisibilitySettings;
		}
	}
}
