/*
 * Result of starting a VNC session: success flag, port and failure reason.
 */
namespace Tallarel.HelpDesk.Domain.Model.Courier;

public class StartVncSessionRes
{
    public StartVncSessionFailureReason FailReason { get; set; }

    public bool IsSuccess { get; set; }

    public int Port { get; set; }
}
