/*
 * Domain event recording that one user account was merged with another, carrying both user ids and
 * the Origin describing who or what caused the merge.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserAccountMerged, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserAccountMerged : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public int MergedUserId { get; private set; }
    public Origin Origin { get; private set; }

    public UserAccountMerged(int userId, int mergedUserId, Origin origin)
    {
        UserId = userId;
        MergedUserId = mergedUserId;
        Origin = origin;
    }
}
