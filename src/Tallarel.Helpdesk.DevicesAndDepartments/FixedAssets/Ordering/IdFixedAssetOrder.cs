/*
 * Orders fixed assets by Id, ascending unless false is passed. The key selector is an expression,
 * so the sort can run inside the query.
 */
using System;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;

using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Ordering
{
	public sealed class IdFixedAssetOrder : AOrder<FixedAsset, int>
	{
		public IdFixedAssetOrder(bool asc = true)
			: base(asc)
		{
		}

		public override Expression<Func<FixedAsset, int>> OrderFunc => x => x.Id;
	}
}
