/*
 * Declares counts per filter, keyed by filter Guid. One form covers a user's end-user filters
 * under an optional view type; the other covers visible filters under an optional view id.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
	public interface IFilterStatsService
	{
		Dictionary<Guid, int> GetEndUserFilterStats<T>(ViewType? viewType, IEnumerable<IFilter<T>> filters, int userId);
	    Dictionary<Guid, int> GetVisibleFilterStats<T>(Guid? viewId, IEnumerable<IFilter<T>> filters);
    }
}
