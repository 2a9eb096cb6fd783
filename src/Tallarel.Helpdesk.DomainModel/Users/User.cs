/*
 * Extends CoreUser with helpdesk data: phone numbers, supervisor and remote access device ids,
 * group memberships, roles for several product areas, access flags, department access, and
 * per-user details and visibility settings.
 */
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Users
{
    public class User : CoreUser
    {
        public string ThumbnailPhotoHash { get; set; }

        public string MobilePhone { get; set; }

        public string PhoneNumber { get; set; }

        public int? IdSupervisor { get; set; }

        public int? UserRemoteAccessDeviceId { get; set; }

        /// <summary>
        /// Holds flat pairs of user and group Ids, kept apart from the MemberOf collection of
        /// UserGroup objects.
        /// </summary>
        public virtual ICollection<SimpleUserUserGroup> AllGroups { get; set; }

        public ChatPermission ChatPermission { get; set; }
        
        /// <summary>
        /// The new modifier hides the Modules member of CoreUser, so code that reaches a user
        /// through a CoreUser reference sees the base member, not this one.
        /// </summary>
        public new Core.Domain.Model.Courier.Settings.License.NVisionModules Modules { get; set; }
        
        public bool HasAccessToSmartTime { get; set; }

        public bool IsImportedFromActiveDirectory { get; set; }

        public virtual ICollection<UserGroup> MemberOf { get; set; }
        
        public virtual OngoingAbsence OngoingAbsence { get; protected set; }

        /// <summary>
        /// Excluded from Json.NET serialization.
        /// </summary>
        [JsonIgnore]
        public virtual UserTicketVisibilitySettings TicketVisibilitySettings { get; set; }

        public virtual UserDetails UserDetails { get; set; }

        public UserRoleNv UserRoleNv { get; set; }

        public UserRoleHd UserRoleHd { get; set; }

        public Core.Domain.Model.Users.BusinessView.UserRoleSt UserRoleBv { get; set; }

        public bool AccessDeniedToOthersUsers { get; set; }

        public bool VncEnabled { get; set; }

        /// <summary>
        /// This flag is separate from the HasAccessToDepartments list; nothing in this class keeps
        /// the two consistent.
        /// </summary>
        public bool HasAccessToAllDepartments { get; set; }
        
        public virtual ICollection<UserDepartmentAccess> HasAccessToDepartments { get; set; }
    }
}
