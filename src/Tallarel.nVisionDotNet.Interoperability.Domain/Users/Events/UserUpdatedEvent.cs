/*
 * Describes a user change as a set of optional old/new PropertyUpdated pairs, one for each user
 * attribute, in the same form as the department and device events. The properties are init-only,
 * so the producer fills them in an object initializer when it creates the event, and they cannot
 * change after that. None of them is required. Only the int constructor passes the user id to
 * UserDomainEvent; the protected parameterless constructor passes none.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserUpdatedEvent : UserDomainEvent
    {
        public PropertyUpdated<string>? UserName { get; init; }
        public PropertyUpdated<string>? Email { get; init; }
        public PropertyUpdated<string>? Emails { get; init; }
        public PropertyUpdated<string>? FullName { get; init; }
        public PropertyUpdated<string>? ThumbnailPhotoHash { get; init; }
        public PropertyUpdated<bool>? Enabled { get; init; }
        public PropertyUpdated<bool>? Activated { get; init; }
        /// <summary>
        /// Several role enums share values under alias names, so a role read from these pairs can
        /// print under any of its names.
        /// </summary>
        public PropertyUpdated<UserRoleNv>? UserRoleNv { get; init; }
        public PropertyUpdated<UserRoleHd>? UserRoleHd { get; init; }
        public PropertyUpdated<UserRoleSd>? UserRoleSd { get; init; }
        /// <summary>
        /// UserRoleBv carries UserRoleSt values, unlike the other role properties, which are named
        /// after their enum.
        /// </summary>
        public PropertyUpdated<UserRoleSt>? UserRoleBv { get; init; }
        public PropertyUpdated<UserRoleScript>? UserRoleScript { get; init; }
        public PropertyUpdated<UserRoleReport>? UserRoleReport { get; init; }
        public PropertyUpdated<ChatPermission>? ChatPermission { get; init; }
        public PropertyUpdated<NVisionModules>? Modules { get; init; }
        public PropertyUpdated<bool>? HasAccessToSmartTime { get; init; }
        public PropertyUpdated<bool>? AccessDeniedToOthersUsers { get; init; }
        public PropertyUpdated<bool>? HasAccessToSecurityDashboard { get; init; }
        public PropertyUpdated<bool>? VncEnabled { get; init; }
        public PropertyUpdated<bool>? AllowDesktopPreview { get; init; }
        public PropertyUpdated<bool>? AccessToContactsPage { get; init; }
        public PropertyUpdated<bool>? SmartTimePrivateTimeEnabled { get; init; }
        public PropertyUpdated<string>? JobTitle { get; init; }
        public PropertyUpdated<string>? MobilePhone { get; init; }
        public PropertyUpdated<string>? PhoneNumber { get; init; }
        public PropertyUpdated<bool>? IsImportedFromActiveDirectory { get; init; }
        /// <summary>
        /// Nullable int pairs let a supervisor or remote access device id move to or from null, for
        /// example old 7, new null.
        /// </summary>
        public PropertyUpdated<int?>? IdUserSupervisor { get; init; }
        public PropertyUpdated<int?>? UserRemoteAccessDeviceId { get; init; }
        public PropertyUpdated<bool>? HasAccessToAllDepartments { get; init; }
        /// <summary>
        /// Here the old and new values are collections of department ids, not single values.
        /// </summary>
        public PropertyUpdated<ICollection<int>>? HasAccessToDepartments { get; init; }

        protected UserUpdatedEvent() { }

        public UserUpdatedEvent(int userId) : base(userId) { }
    }
}
