/*
 * Domain event recording that one user account was merged with another, carrying both user ids and
 * an Origin of this namespace's own type, whose OriginType values differ from the other Origin's.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.BusinessView.Users.DomainEvents.UserAccountMerged, Tallarel.BusinessView.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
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
