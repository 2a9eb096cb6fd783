/*
 * Decides whether a user may see a fixed asset from the user's role, licensed modules and
 * department access. It applies the same role rules that FixedAssetSpecification turns into query
 * filters.
 */
using System;
using System.Linq;

using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Extensions
{
	public static class UserExtensions
	{
		public static bool HasAccessToAsset(this User user, FixedAsset fixedAsset)
		{
			// A null asset is never accessible, whatever the role.
			if (fixedAsset == null) return false;

			switch (user.UserRoleNv)
			{
				case UserRoleNv.User:
				// An Operator without the Helpdesk module falls under the same rule as a plain
				// User and sees only assets they are responsible for.
				case UserRoleNv.Operator when !user.Modules.HasFlag(NVisionModules.Helpdesk):
					return user.Id == fixedAsset.ResponsibleUserId;
				case UserRoleNv.Operator:
				{
					// Access to all departments wins. Otherwise the asset's owner department must
					// be in the user's list, so owner 5 with list {3, 5} passes, and an asset with
					// no owner department never passes this check.
					var allowedAccess = user.HasAccessToAllDepartments ||
					                    (fixedAsset.OwnerDepartmentId.HasValue && user.HasAccessToDepartments.Any(x =>
						                    x.DepartmentId == fixedAsset.OwnerDepartmentId.Value));
					return allowedAccess || user.Id == fixedAsset.ResponsibleUserId;
				}
				case UserRoleNv.Admin:
					return true;
				default:
					throw new ArgumentOutOfRangeException($"Unexpected user role: {user.UserRoleNv}");
			}
		}
	}
}
