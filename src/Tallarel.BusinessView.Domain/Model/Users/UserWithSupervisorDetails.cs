/*
 * Core user extended with the profile, permission and relation fields that the REST mappers and
 * the chat check read. UserSupervisor holds the supervisor as a User, which ToRestSupervisorUser
 * maps into SupervisorUserRest. IdUserSupervisor holds only the supervisor's id.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.BusinessView.Domain.Model.Users
{
    public class UserWithSupervisorDetails : CoreUser
    {
        public bool AccessDeniedToOthersUsers { get; set; }
        public virtual ICollection<SimpleUserUserGroup> AllGroups { get; set; }
        public virtual ICollection<UserUserSubordinate> AllSubordinates { get; set; }
        public bool HasAccessToSmartTime { get; set; }
        public int? IdUserSupervisor { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }
        public virtual ICollection<UserGroup> MemberOf { get; set; }
        public string MobilePhone { get; set; }
        public string PhoneNumber { get; set; }
        public string ThumbnailPhotoHash { get; set; }
        public virtual UserDetails UserDetails { get; set; }
        public UserRoleSt UserRoleBv { get; set; }
        public virtual ICollection<UserUserMerged> UsersMerged { get; set; }
        /// <summary>
        /// Denied blocks chat on either side. With OnlySupport, chat is allowed only with a
        /// helpdesk Admin or Agent.
        /// </summary>
        public ChatPermission ChatPermission { get; set; }
        /// <summary>
        /// Read by the chat check when the other side has OnlySupport permission; only Admin and
        /// Agent qualify.
        /// </summary>
        public UserRoleHd UserRoleHd { get; set; }
        public bool AllowDesktopPreview { get; set; }
        public bool AccessToContactsPage { get; set; }
        public bool IsSupervisor { get; set; }
        public User UserSupervisor { get; set; }
    }
}
