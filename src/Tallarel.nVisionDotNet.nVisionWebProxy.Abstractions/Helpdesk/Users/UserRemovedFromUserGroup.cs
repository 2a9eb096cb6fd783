namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

/// <summary>
/// Mirror of the add-to-group event; also one event per membership.
/// </summary>
[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserRemovedFromUserGroup, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserRemovedFromUserGroup : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public int UserGroupId { get; private set; }

    public UserRemovedFromUserGroup(int userId, int userGroupId)
    {
        UserId = userId;
        UserGroupId = userGroupId;
    }
}
