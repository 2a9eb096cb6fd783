/*
 * Domain event for a password reset request with the user id, token, requester IP address and
 * optional operating system, the same four fields as the other PasswordResetRequested with four
 * parameters.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.BusinessView.Users.DomainEvents.PasswordResetRequested, Tallarel.BusinessView.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class PasswordResetRequested : INVisionWebDomainEvent
{
    public int UserId { get; }
    public string Token { get; }
    public string IpAddress { get; }
    /// <summary>
    /// Only OperatingSystem keeps a public setter; the other three are fixed once constructed.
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
