/*
 * Domain event recording that a user joined a user group, carrying the user id and group id; the
 * constructor sets both, and they cannot be changed from outside.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserAddedToUserGroup, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserAddedToUserGroup : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public int UserGroupId { get; private set; }

    public UserAddedToUserGroup(int userId, int userGroupId)
    {
        UserId = userId;
        UserGroupId = userGroupId;
    }
}
