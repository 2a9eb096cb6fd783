/*
 * Value type that carries a full set of user attributes as init-only properties, from roles and
 * module access to contact details and department access.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates
{
    public struct UserUpdateModel
    {
        /// <summary>
        /// The explicit constructor makes new UserUpdateModel() run the initializers below;
        /// default(UserUpdateModel) skips them, which leaves HasAccessToDepartments null and the
        /// flag false.
        /// </summary>
        public UserUpdateModel() { }

        public string? UserName { get; init; }
        public string? Email { get; init; }
        public string? Emails { get; init; }
        public string? FullName { get; init; }
        public string? ThumbnailPhotoHash { get; init; }
        public bool Enabled { get; init; }
        public bool Activated { get; init; }
        public UserRoleNv UserRoleNv { get; init; }
        public UserRoleHd UserRoleHd { get; init; }
        public UserRoleSd UserRoleSd { get; init; }
        
        public UserRoleSt UserRoleBv { get; init; }
        public UserRoleReport UserRoleReport { get; init; }
        public UserRoleScript UserRoleScript { get; init; }
        public ChatPermission ChatPermission { get; init; }
        public NVisionModules Modules { get; init; }
        public bool HasAccessToSmartTime { get; init; }
        public bool AccessDeniedToOthersUsers { get; init; }
        public bool HasAccessToSecurityDashboard { get; init; }
        public bool VncEnabled { get; init; }
        public bool AllowDesktopPreview { get; init; }
        public bool AccessToContactsPage { get; init; }
        public bool SmartTimePrivateTimeEnabled { get; init; }
        public string? JobTitle { get; init; }
        public string? MobilePhone { get; init; }
        public string? PhoneNumber { get; init; }
        public string? ActivationToken { get; init; }

        /// <summary>
        /// From AD (replication is turned on).
        /// When AD login name does not exists.
        /// </summary>
        public bool IsImportedFromActiveDirectory { get; init; }

        /// <summary>
        /// Navazujici pro Supervisor 
        /// </summary>
        public int? IdUserSupervisor { get; init; }


        public int? UserRemoteAccessDeviceId { get; init; }


        public bool HasAccessToAllDepartments { get; init; } = false;
        /// <summary>
        /// Each constructed instance gets its own empty collection, but copying the struct copies
        /// only the reference, so the copies share one collection.
        /// </summary>
        public ICollection<int> HasAccessToDepartments { get; init; } = [];
    }
}
