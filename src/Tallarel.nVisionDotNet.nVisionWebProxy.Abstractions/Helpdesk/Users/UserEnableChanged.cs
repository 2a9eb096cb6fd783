/*
 * Domain event reporting a change to whether a user is enabled, with the new state stored in
 * Enable.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

[NVisionWebDomainEventType("Tallarel.Helpdesk.Users.DomainEvents.UserEnableChanged, Tallarel.Helpdesk.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class UserEnableChanged : INVisionWebDomainEvent
{
    public int UserId { get; private set; }

    /// <summary>
    /// True if the user was enabled, and false otherwise.
    /// </summary>
    public bool Enable { get; private set; }

    /// <summary>
    /// IsDisabled and IsEnabled are read straight from Enable, so an event built with enable false
    /// reports IsDisabled true and IsEnabled false.
    /// </summary>
    public bool IsDisabled => !Enable;

    public bool IsEnabled => Enable;

    public UserEnableChanged(int userId, bool enable)
    {
        UserId = userId;
        Enable = enable;
    }
}
