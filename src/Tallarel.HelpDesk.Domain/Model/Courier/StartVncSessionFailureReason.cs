/*
 * Reasons a VNC session can fail to start, with Unknown as the zero default.
 */
namespace Tallarel.HelpDesk.Domain.Model.Courier
{
    public enum StartVncSessionFailureReason
    {
        Unknown,

        EmptyPassword,

        DeviceNotFound,

        ServerStartFailed,

        Timeout,

        DisabledInProfile,

        AgentDown,

        UserRejected,

        SecureVNCNotSupported,

        UserNoResponse
    }
}
