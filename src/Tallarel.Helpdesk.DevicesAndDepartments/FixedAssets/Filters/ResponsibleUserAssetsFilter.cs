/*
 * Builds a predicate matching fixed assets whose responsible user is the given user. The id is
 * copied into a local so the expression holds the value rather than a reference to the filter.
 */
using System;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;

using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters
{
	public class ResponsibleUserAssetsFilter : IFilter<FixedAsset>
	{
		private readonly int _responsibleUserId;

		public ResponsibleUserAssetsFilter(int responsibleUserId)
		{
			this._responsibleUserId = responsibleUserId;
		}

		public Expression<Func<FixedAsset, bool>> Filter
		{
			get
			{
				var responsibleUserId = _responsibleUserId;
				return asset => asset.ResponsibleUserId == responsibleUserId;
			}
		}
	}
}
