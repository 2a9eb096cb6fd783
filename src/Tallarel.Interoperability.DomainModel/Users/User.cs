/*
 * Extends CoreUser with profile, permission, role and relation data, and can build itself from a
 * RemoteUser by copying fields one by one. The four collections of group links, subordinates,
 * groups and merged users are virtual, and neither constructor sets them, so they stay null until
 * other code fills them.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Users.Report;
using Tallarel.Core.Domain.Model.Users.SecurityDashboard;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System.Collections.Generic;

namespace Tallarel.Interoperability.DomainModel.Users
{
    public class User : CoreUser
    {
        public User() { }

        /// <summary>
        /// Most fields keep their names, but two roles are renamed: UserRoleSt goes to UserRoleBv
        /// and UserRoleReports goes to UserRoleReport. Deleted, Merged and the collections are not
        /// copied, so they keep their defaults (false, false and null). Property initializers run
        /// before this body, so every field it assigns ends with the remote value.
        /// </summary>
        public User(RemoteUser user)
        {
            Id = user.Id;
            Activated = user.Activated;
            ActivationToken = user.ActivationToken;
            Email = user.Email;
            Emails = user.Emails;
            Enabled = user.Enabled;
            FullName = user.FullName;
            UserName = user.UserName;
            UserRoleBv = user.UserRoleSt;
            UserRoleHd = user.UserRoleHd;
            UserRoleSd = user.UserRoleSd;
            UserRoleReport = user.UserRoleReports;
            IdSupervisor = user.IdSupervisor;
            UserRemoteAccessDeviceId = user.UserRemoteAccessDeviceId;
            JobTitle = user.JobTitle;
            MobilePhone = user.MobilePhone;
            PhoneNumber = user.PhoneNumber;
            ThumbnailPhotoHash = user.ThumbnailPhotoHash;
            IsImportedFromActiveDirectory = user.IsImportedFromActiveDirectory;
            AccessDeniedToOthersUsers = user.AccessDeniedToOthersUsers;
            ChatPermission = user.ChatPermission;
            HasAccessToSecurityDashboard = user.HasAccessToSecurityDashboard;
            HasAccessToSmartTime = user.HasAccessToSmartTime;
            Modules = user.Modules;
            VncEnabled = user.VncEnabled;
            AllowDesktopPreview = user.AllowDesktopPreview;
            AccessToContactsPage = user.AccessToContactsPage;
            SmartTimePrivateTimeEnabled = user.SmartTimePrivateTimeEnabled;
        }

        /// <summary>
        /// True holds only for a User built with the parameterless constructor; the RemoteUser
        /// constructor overwrites it and ChatPermission below.
        /// </summary>
        public bool AccessDeniedToOthersUsers { get; set; } = true;
        public ChatPermission ChatPermission { get; set; } = ChatPermission.AnyUser;

        public string ThumbnailPhotoHash { get; set; }

        public string ActivationToken { get; set; }

        /// <summary>
        /// Holds bare user/group id pairs, separate from MemberOf, which holds full UserGroup
        /// objects.
        /// </summary>
        public virtual ICollection<SimpleUserUserGroup> AllGroups { get; set; }

        public virtual ICollection<UserUserSubordinate> AllSubordinates { get; set; }
        public bool HasAccessToSecurityDashboard { get; set; }
        public bool HasAccessToSmartTime { get; set; }
        public int? IdSupervisor { get; set; }
        public int? UserRemoteAccessDeviceId { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }

        public virtual ICollection<UserGroup> MemberOf { get; set; }

        public string MobilePhone { get; set; }
        public NVisionModules Modules { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// SpecificUsers stays only when the parameterless constructor is used; the RemoteUser
        /// constructor replaces it with the remote UserRoleReports value.
        /// </summary>
        public UserRoleReport UserRoleReport { get; set; } = UserRoleReport.SpecificUsers;
        public UserRoleHd UserRoleHd { get; set; }
        public UserRoleSd UserRoleSd { get; set; }
        public UserRoleSt UserRoleBv { get; set; }

        public virtual ICollection<UserUserMerged> UsersMerged { get; set; }

        public bool VncEnabled { get; set; }
        public bool AllowDesktopPreview { get; set; }
        public bool AccessToContactsPage { get; set; }
        public bool SmartTimePrivateTimeEnabled { get; set; }
    }
}
