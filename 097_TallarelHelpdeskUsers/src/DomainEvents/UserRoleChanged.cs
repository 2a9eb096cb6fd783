using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    /// <summary>
    /// Records the role before and after the change.
    /// </summary>
    public class UserRoleChanged : IDomainEvent
    {
        public UserRoleChanged(int userId, UserRoleHd oldUserRole, UserRoleHd newUserRole)
        {
            UserId = userId;
            OldUserRoleHd = oldUserRole;
            NewUserRoleHd = newUserRole;
        }

        public UserRoleHd NewUserRoleHd { get; private set; }

        public UserRoleHd OldUserRoleHd { get; private set; }

        /// <summary>
        /// True only when the role goes from Admin or SuperAdmin down to User. A change from
        /// SuperAdmin to Admin counts as neither degraded nor promoted.
        /// </summary>
        public bool UserDegraded
        {
            get
            {
                return (OldUserRoleHd == UserRoleHd.Admin || OldUserRoleHd == UserRoleHd.SuperAdmin)
                    && NewUserRoleHd == UserRoleHd.User;
            }
        }

        /// <summary>
        /// True only when the role goes from User up to Admin or SuperAdmin.
        /// </summary>
        public bool UserPromoted
        {
            get
            {
                return OldUserRoleHd == UserRoleHd.User
                    && (NewUserRoleHd == UserRoleHd.Admin || NewUserRoleHd == UserRoleHd.SuperAdmin);
            }
        }

        public int UserId { get; private set; }
    }
}
