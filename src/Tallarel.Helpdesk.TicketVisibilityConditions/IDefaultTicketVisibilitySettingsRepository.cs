using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	/// <summary>
	/// The one row of default ticket visibility settings, from which each user's own settings start.
	/// </summary>
	public interface IDefaultTicketVisibilitySettingsRepository {
		IQueryable<DefaultTicketVisibilitySettings> GetAll();
	}
}
