/*
 * Domain event recording a user's role change with the old and new roles, plus two flags that
 * classify the change.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserRoleChanged, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserRoleChanged : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public UserRoleHd NewUserRoleHd { get; private set; }
    public UserRoleHd OldUserRoleHd { get; private set; }

    /// <summary>
    /// UserDegraded is true only for Admin or Agent becoming EndUser, and UserPromoted only for the
    /// reverse; Agent to Admin, Admin to Agent or an unchanged role sets neither.
    /// </summary>
    public bool UserDegraded => (OldUserRoleHd == UserRoleHd.Admin || OldUserRoleHd == UserRoleHd.Agent) && NewUserRoleHd == UserRoleHd.EndUser;
    public bool UserPromoted => OldUserRoleHd == UserRoleHd.EndUser && (NewUserRoleHd == UserRoleHd.Admin || NewUserRoleHd == UserRoleHd.Agent);

    /// <summary>
    /// Arguments come old role first, then new, the reverse of the property declarations.
    /// </summary>
    public UserRoleChanged(int userId, UserRoleHd oldUserRole, UserRoleHd newUserRole)
    {
        UserId = userId;
        OldUserRoleHd = oldUserRole;
        NewUserRoleHd = newUserRole;
    }
}
