/*
 * Wraps a VNC start failure reason in an NVisionException whose message is the reason's enum name.
 */
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.VNC;

namespace Tallarel.Helpdesk.Application.Exceptions
{
    public class VncSessionStartFailedException : NVisionException
    {
        public VncSessionStartFailedException(StartVncSessionFailureReason failureReason) : base(failureReason.ToString())
        {
        }
    }
}
