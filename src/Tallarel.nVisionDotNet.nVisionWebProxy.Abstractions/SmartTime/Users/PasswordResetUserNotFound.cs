/*
 * Domain event for a password reset aimed at an unknown email, recording that email, the caller's
 * IP address and an optional operating system.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.Users;

using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

[NVisionWebDomainEventType("Tallarel.BusinessView.Users.DomainEvents.PasswordResetUserNotFound, Tallarel.BusinessView.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class PasswordResetUserNotFound : INVisionWebDomainEvent
{
    /// <summary>
    /// Email is nullable and settable even though the constructor requires a string, so it can be
    /// cleared later.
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
