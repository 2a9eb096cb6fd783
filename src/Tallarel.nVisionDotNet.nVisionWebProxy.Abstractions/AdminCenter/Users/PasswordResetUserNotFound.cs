/*
 * Domain event raised when a password reset names an email that matches no user, recording that
 * email, the caller's IP address and an optional operating system.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.AdminCenter.Users;

[NVisionWebDomainEventType("Tallarel.SecurityDashboard.Users.DomainEvents.PasswordResetUserNotFound, Tallarel.SecurityDashboard.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class PasswordResetUserNotFound : INVisionWebDomainEvent
{
    /// <summary>
    /// Email is nullable and settable even though the constructor takes a non-null string, so later
    /// code may clear it.
    /// </summary>
    public string? Email { get; set; }
    public string IpAddress { get; }
    public string? OperatingSystem { get; set; }

    public PasswordResetUserNotFound(string email, string ipAddress, string? operatingSystem)
    {
        Email = email;
        IpAddress = ipAddress;
        OperatingSystem = operatingSystem;
    }
}
