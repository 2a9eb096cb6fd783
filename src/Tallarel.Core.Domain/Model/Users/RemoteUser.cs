/*
 * Holds one user's fields as a settable data model with no behaviour. It carries identity and
 * contact strings, bool flags for access and features, optional supervisor and creation-source
 * ids, lists of ids, and one role value for each of UserRoleHd, UserRoleSd, UserRoleSt and
 * UserRoleReport. Nothing here checks or links the values. Any rule between them, such as whether
 * Enabled and Activated may differ, lives in the code that fills and reads the object.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Users.Report;
using Tallarel.Core.Domain.Model.Users.SecurityDashboard;
using System.Collections.Generic;

namespace Tallarel.Core.Domain.Model.Users
{
  /// <summary>
  /// Model klasy RemoteUser
  /// </summary> 
  public class RemoteUser {
        public bool AccessDeniedToOthersUsers { get; set; }
        /// <summary>
        /// user has been created for user, but it was not used by him.
        /// </summary>
        public bool Activated { get; set; }
        /// <summary>
        /// Secure token for secure activation
        /// </summary>
        public string ActivationToken { get; set; }
        public ChatPermission ChatPermission { get; set; }
        public string Email { get; set; }
        public string Emails { get; set; }
        public bool Enabled { get; set; }
        public string FullName { get; set; }
        public bool HasAccessToSecurityDashboard { get; set; }
        public bool HasAccessToSmartTime { get; set; }
        /// <summary>
        /// Id is a plain int, so an object built without setting it carries 0.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// IdSupervisor is nullable, unlike Id; null means no supervisor value was given.
        /// </summary>
        public int? IdSupervisor { get; set; }
        /// <summary>
        /// Creation source ( remote resource id = nvision-compliance, local resource id = nvision-service )
        /// </summary>
        public int? UserRemoteAccessDeviceId { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }
		/// <summary>
		/// MemberOf and MergedUsers hold ids only. They stay null unless assigned, so readers must
		/// check before enumerating.
		/// </summary>
		public IEnumerable<int> MemberOf { get; set; }
        public IEnumerable<int> MergedUsers { get; set; }
        public string MobilePhone { get; set; }
        public NVisionModules Modules { get; set; }
        public string PhoneNumber { get; set; }
        public string UserName { get; set; }        
        public string ThumbnailPhotoHash { get; set; }
        public UserRoleHd UserRoleHd { get; set; }
        public UserRoleSd UserRoleSd { get; set; }
        public UserRoleSt UserRoleSt { get; set; }
        public UserRoleReport UserRoleReports { get; set; }
        public bool VncEnabled { get; set; }
        public bool AllowDesktopPreview { get; set; }
        public bool AccessToContactsPage { get; set; }
        public bool SmartTimePrivateTimeEnabled { get; set; }
    }

}
