/*
 * Domain event signalling that a notification about a user's activation must be sent, identified
 * only by the user id the constructor sets.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserActivatedNotificationRequired, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserActivatedNotificationRequired : INVisionWebDomainEvent
{
    public int UserId { get; private set; }

    public UserActivatedNotificationRequired(int userId)
    {
        UserId = userId;
    }
}
