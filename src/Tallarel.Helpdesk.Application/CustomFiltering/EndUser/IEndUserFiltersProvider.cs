/*
 * Declares retrieval of the filters for one filter subject and one user, identified by an int id.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.CustomFiltering.EndUser
{
	public interface IEndUserFiltersProvider
	{
		IList<Filter> GetFilters(FilterSubject subject, int userId);
	}
}
