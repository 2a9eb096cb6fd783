/*
 * Builds a predicate that matches fixed assets by id, using a simpler expression for zero or one
 * id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters
{
	public class IdAssetsFilter : IFilter<FixedAsset>
	{
		private readonly int[] _fixedAssetIds;

		public IdAssetsFilter(int[] fixedAssetIds)
		{
			this._fixedAssetIds = fixedAssetIds;
		}

		public Expression<Func<FixedAsset, bool>> Filter
		{
			get
			{
				switch (_fixedAssetIds.Length)
				{
					case 0:
						// An empty list matches no asset. FixedAssetSpecification only creates
						// this filter for a non-empty list.
						return asset => false;
					case 1:
					{
						var fixedAssetId = _fixedAssetIds[0];
						return asset => asset.Id == fixedAssetId;
					}
					default:
						// Entity Framework translates Contains over the array into an IN list in
						// the query.
						return asset => _fixedAssetIds.Contains(asset.Id);
				}
			}
		}
	}
}
