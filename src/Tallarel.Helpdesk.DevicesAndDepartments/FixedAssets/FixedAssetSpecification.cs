/*
 * Turns a user and an optional id list into the fixed-asset filters that limit a query to what
 * that user may see. Filters are yielded lazily, so the user's role is read when the sequence is
 * enumerated. FixedAssetRepository combines them with AND, and the role rules match
 * UserExtensions.HasAccessToAsset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets
{
	public class FixedAssetSpecification : ISpecification<FixedAsset>
	{
		private readonly User _user;


		public int[] FixedAssetIds { get; set; }

		public FixedAssetSpecification(User user)
		{
			this._user = user;
		}

		public IEnumerable<IFilter<FixedAsset>> AsEnumerableFilters()
		{
			// A null or empty FixedAssetIds means no id restriction rather than an empty result.
			if (this.FixedAssetIds != null && this.FixedAssetIds.Length > 0)
				yield return new IdAssetsFilter(this.FixedAssetIds);

			switch (_user.UserRoleNv)
			{
				case UserRoleNv.User:
				case UserRoleNv.Operator when !_user.Modules.HasFlag(NVisionModules.Helpdesk):
					yield return new ResponsibleUserAssetsFilter(_user.Id);
					break;
				case UserRoleNv.Operator:
				{
					// An operator with access to all departments gets no role filter, the same as
					// an admin.
					if (_user.HasAccessToAllDepartments) yield break;

					// A null department list is treated as empty, which leaves only the
					// responsible-user match.
					var departments = _user.HasAccessToDepartments != null
						? _user.HasAccessToDepartments.Select(d => d.DepartmentId).ToArray()
						: Array.Empty<int>();
					yield return new DepartmentOrResponsibleUserAssetsFilter(_user.Id, departments);
					break;
				}
				case UserRoleNv.Admin:
					break;
				default:
					// An unknown role throws when the sequence is enumerated, not when the
					// specification is built.
					throw new System.ArgumentOutOfRangeException($"Unexpected user role: {_user.UserRoleNv}");
			}
		}
	}
}
