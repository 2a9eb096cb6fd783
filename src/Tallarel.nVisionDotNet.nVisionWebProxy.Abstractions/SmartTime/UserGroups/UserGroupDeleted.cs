/*
 * Domain event recording that a user group was deleted, identified only by the group id the
 * constructor sets; the id cannot be changed from outside.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.UserGroups;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.BusinessView.Users.DomainEvents.UserGroupDeleted, Tallarel.BusinessView.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserGroupDeleted : INVisionWebDomainEvent
{
    public int GroupId { get; private set; }

    public UserGroupDeleted(int groupId)
    {
        GroupId = groupId;
    }
}
