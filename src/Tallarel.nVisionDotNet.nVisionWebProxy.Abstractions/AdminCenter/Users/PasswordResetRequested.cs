/*
 * Domain event carrying a user's password reset request: the user id, a token, the requester's IP
 * address and an optional operating system, all supplied at construction.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.AdminCenter.Users;

[NVisionWebDomainEventType("Tallarel.SecurityDashboard.Users.DomainEvents.PasswordResetRequested, Tallarel.SecurityDashboard.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class PasswordResetRequested : INVisionWebDomainEvent
{
    public int UserId { get; }
    public string Token { get; }
    public string IpAddress { get; }
    /// <summary>
    /// Unlike the other members, OperatingSystem keeps a public setter, so it can still be changed
    /// or cleared to null after construction.
    /// </summary>
    public string? OperatingSystem { get; set; }

    public PasswordResetRequested(int userId, string token, string ipAddress, string? operatingSystem)
    {
        UserId = userId;
        Token = token;
        IpAddress = ipAddress;
        OperatingSystem = operatingSystem;
    }
}
