/*
 * Extends the core user with profile data (job title, phone numbers, photo hash), access flags,
 * roles for two modules, and a chat permission. Virtual navigation collections hold the user's
 * groups, subordinates, memberships and merged users.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    using System.Collections.Generic;
    using nVision.Web.DomainCore.CoreModels;
    using Tallarel.Core.Domain.Model.Users.BusinessView;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Core.Domain.Model.Users;

    public class User : CoreUser
    {
        public string ThumbnailPhotoHash { get; set; }
        public bool AccessDeniedToOthersUsers { get; set; }
        /// <summary>
        /// Holds join rows that carry only ids, while MemberOf below holds the UserGroup entities
        /// themselves.
        /// </summary>
        public virtual ICollection<SimpleUserUserGroup> AllGroups { get; set; }
        public virtual ICollection<UserUserSubordinate> AllSubordinates { get; set; }
        public bool HasAccessToSmartTime { get; set; }
        /// <summary>
        /// A null value means no supervisor is set for this user.
        /// </summary>
        public int? IdUserSupervisor { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }
        public virtual ICollection<UserGroup> MemberOf { get; set; }
        public string MobilePhone { get; set; }
        public string PhoneNumber { get; set; }
        public virtual UserDetails UserDetails { get; set; }
        public UserRoleSt UserRoleBv { get; set; }
        public virtual ICollection<UserUserMerged> UsersMerged { get; set; }
        public ChatPermission ChatPermission { get; set; }
        public UserRoleHd UserRoleHd { get; set; }

        public bool AllowDesktopPreview { get; set; }

        public bool AccessToContactsPage { get; set; }
    }
}
