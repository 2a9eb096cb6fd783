/*
 * Builds a query predicate that matches fixed assets whose owner department is one of the given
 * ids.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters
{
	public class DepartmentAssetsFilter : IFilter<FixedAsset>
	{
		private readonly int[] _departmentIds;

		public DepartmentAssetsFilter(params int[] departmentIds)
		{
			this._departmentIds = departmentIds;
		}

		public Expression<Func<FixedAsset, bool>> Filter
		{
			get
			{
				switch (this._departmentIds.Length)
				{
					case 0:
						// No ids means nothing matches, not everything.
						return asset => false;

					case 1:
						// The single id is copied into a local so the expression compares against
						// a plain value. Comparing with the nullable OwnerDepartmentId gives false
						// for assets with no owner.
						var departmentId = _departmentIds[0];
						return asset => asset.OwnerDepartmentId == departmentId;

					default:
						// HasValue guards Value, so unowned assets are excluded before the
						// membership test.
						return asset =>
							asset.OwnerDepartmentId.HasValue && _departmentIds.Contains(asset.OwnerDepartmentId.Value);
				}
			}
		}
	}
}
