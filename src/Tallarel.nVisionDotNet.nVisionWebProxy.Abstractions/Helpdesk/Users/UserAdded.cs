/*
 * Domain event recording that a user was added, with the user id and the Origin describing the
 * source of the addition; both are fixed by the constructor.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserAdded, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserAdded : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public Origin Origin { get; private set; }

    public UserAdded(int userId, Origin origin)
    {
        UserId = userId;
        Origin = origin;
    }
}
