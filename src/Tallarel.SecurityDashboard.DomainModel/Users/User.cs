/*
 * Extends CoreUser with dashboard access data: a security dashboard access flag, an NVisionModules
 * value and a role. Group membership comes as UserGroup objects through MemberOf and as id-only
 * links through AllGroups.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users.SecurityDashboard;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.SecurityDashboard.DomainModel.Users
{
	public class User : CoreUser
	{
	    public virtual ICollection<SimpleUserUserGroup> AllGroups { get; set; }

        public bool HasAccessToSecurityDashboard { get; set; }

        public virtual ICollection<UserGroup> MemberOf { get; set; }

        public NVisionModules Modules { get; set; }

        public UserRoleSd UserRoleSd { get; set; }
    }
}
