/*
 * Outcome of a session start; FailReason stays Unknown unless explicitly set.
 */
using Tallarel.Helpdesk.VNC.Remote;

namespace Tallarel.Helpdesk.VNC
{
    public class StartVncSessionRes
    {
        public bool IsSuccess { get; set; }

        public StartVncSessionFailureReason FailReason { get; set; }
    }
}
