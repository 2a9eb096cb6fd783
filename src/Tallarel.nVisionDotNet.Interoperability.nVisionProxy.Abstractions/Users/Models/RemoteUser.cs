/*
 * Full user record with settable members: identity and contact text, enable and access flags,
 * several role members, a modules value, and id collections for MemberOf, merged users and
 * departments. Only ActivationToken, IdSupervisor and UserRemoteAccessDeviceId are declared
 * nullable. The other strings and the three collections have no initializer, so on a new instance
 * they are null until assigned. The flags default to false.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models
{
    public class RemoteUser
    {
        public int Id { get; set; }
        public bool AccessDeniedToOthersUsers { get; set; }
        public bool Activated { get; set; }
        public string? ActivationToken { get; set; }
        public ChatPermission ChatPermission { get; set; }
        public string Email { get; set; }
        public string Emails { get; set; }
        public bool Enabled { get; set; }
        public string FullName { get; set; }
        public bool HasAccessToSecurityDashboard { get; set; }
        public bool HasAccessToSmartTime { get; set; }
        public int? IdSupervisor { get; set; }
        public int? UserRemoteAccessDeviceId { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public string JobTitle { get; set; }
        public string MobilePhone { get; set; }
        public NVisionModules Modules { get; set; }
        public string PhoneNumber { get; set; }
        public string UserName { get; set; }
        public string ThumbnailPhotoHash { get; set; }
        public UserRoleNv UserRoleNv { get; set; }
        /// <summary>
        /// Typed RemoteUserRoleHd, unlike the neighbouring role members, which use UserRole types.
        /// </summary>
        public RemoteUserRoleHd UserRoleHd { get; set; }
        public UserRoleSd UserRoleSd { get; set; }
        public UserRoleSt UserRoleSt { get; set; }
        public UserRoleReport UserRoleReports { get; set; }
        public UserRoleScript UserRolePowershell { get; set; }
        public bool VncEnabled { get; set; }
        public bool AllowDesktopPreview { get; set; }
        public bool AccessToContactsPage { get; set; }
        public bool SmartTimePrivateTimeEnabled { get; set; }
        public IEnumerable<int> MemberOf { get; set; }
        public IEnumerable<int> MergedUsers { get; set; }
        /// <summary>
        /// Stored separately from the department id collection below; nothing in this type keeps
        /// the two consistent.
        /// </summary>
        public bool HasAccessToAllDepartments { get; set; }
        public IEnumerable<int> HasAccessToDepartments { get; set; }
    }
}
