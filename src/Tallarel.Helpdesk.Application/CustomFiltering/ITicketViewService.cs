using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
	/// <summary>
	/// Declares listing of the ticket views.
	/// </summary>
	public interface ITicketViewService
	{
		IList<View> GetViews();
	}
}
