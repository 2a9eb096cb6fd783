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
        /// True only when the role goes from Agent or Admin down to EndUser. A change from
        /// Admin to Agent counts as neither degraded nor promoted.
        /// </summary>
        public bool UserDegraded
        {
            get
            {
                return (OldUserRoleHd == UserRoleHd.Agent || OldUserRoleHd == UserRoleHd.Admin)
                    && NewUserRoleHd == UserRoleHd.EndUser;
            }
        }

        /// <summary>
        /// True only when the role goes from EndUser up to Agent or Admin.
        /// </summary>
        public bool UserPromoted
        {
            get
            {
                return OldUserRoleHd == UserRoleHd.EndUser
                    && (NewUserRoleHd == UserRoleHd.Agent || NewUserRoleHd == UserRoleHd.Admin);
            }
        }

        public int UserId { get; private set; }
    }
}
