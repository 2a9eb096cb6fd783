/*
 * Reasons a VNC session start fails; Unknown, being zero, is the default.
 */
namespace Tallarel.Helpdesk.VNC
{
    public enum StartVncSessionFailureReason
    {
        Unknown = 0,
        EmptyPassword = 1,
        DeviceNotFound = 2,
        ServerStartFailed = 3,
        Timeout = 4,
        DisabledInProfile = 5,
        AgentDown = 6,
        UserRejected = 7
    }
}
