/*
 * Declares access to end-user views, either one view by ViewType or all of them.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.CustomFiltering.EndUser
{
	public interface IEndUserViewProvider
	{
		View GetViewOfType(ViewType viewType);
		IEnumerable<View> GetViews();
	}
}
