namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

/// <summary>
/// The activation token travels in the payload, so the stored record holds it.
/// </summary>
[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserRegistered, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserRegistered : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public string ActivationToken { get; private set; }

    public UserRegistered(int userId, string activationToken)
    {
        UserId = userId;
        ActivationToken = activationToken;
    }
}
