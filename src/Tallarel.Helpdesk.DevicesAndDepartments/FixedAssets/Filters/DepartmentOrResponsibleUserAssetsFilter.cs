/*
 * Builds a predicate for fixed assets that the given user is responsible for or that belong to one
 * of the given departments. FixedAssetSpecification uses it for operators limited to some
 * departments.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters
{
	public class DepartmentOrResponsibleUserAssetsFilter : IFilter<FixedAsset>
	{
		private readonly int _responsibleUserId;
		private readonly int[] _departmentIds;

		public DepartmentOrResponsibleUserAssetsFilter(int responsibleUserId, int[] departmentIds)
		{
			this._responsibleUserId = responsibleUserId;
			this._departmentIds = departmentIds;
		}

		public Expression<Func<FixedAsset, bool>> Filter
		{
			get
			{
				// Copying the field into a local makes the expression capture the value rather
				// than this object.
				var responsibleUserId = _responsibleUserId;
				switch (this._departmentIds.Length)
				{
					case 0:
						// With no departments only responsibility counts. For example, user 7 with
						// an empty list matches just the assets whose ResponsibleUserId is 7.
						return asset => asset.ResponsibleUserId == responsibleUserId;
					case 1:
					{
						var departmentId = _departmentIds[0];
						return asset => asset.OwnerDepartmentId == departmentId ||
						                asset.ResponsibleUserId == responsibleUserId;
					}
					default:
						// Unowned assets can still match through the responsible-user check, and
						// HasValue keeps Value from being read on them.
						return asset => asset.ResponsibleUserId ==
						                responsibleUserId ||
						                (asset.OwnerDepartmentId.HasValue &&
						                 _departmentIds.Contains(asset.OwnerDepartmentId.Value));
				}
			}
		}
	}
}
