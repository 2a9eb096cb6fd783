using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
	/// <summary>
	/// Declares counts for the given views, keyed by Guid, taking an extra ticket filter as input.
	/// </summary>
	public interface ITicketViewStatsService
	{
		Dictionary<Guid, int> ViewStats(IEnumerable<View> views, IFilter<Ticket> extraFilters);
    }
}
