/*
 * Domain event for a password reset request carrying only the user id and reset token; the
 * constructor sets both, and they stay read-only outside the class.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.PasswordResetRequested, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class PasswordResetRequested : INVisionWebDomainEvent
{
    public int UserId { get; private set; }
    public string Token { get; private set; }

    public PasswordResetRequested(int userId, string token)
    {
        UserId = userId;
        Token = token;
    }
}
