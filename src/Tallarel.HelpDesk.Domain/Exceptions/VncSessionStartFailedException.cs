/*
 * NVision exception whose message is the failure reason's enum name, passed to the base with the
 * Undefined exception type.
 */
using Tallarel.HelpDesk.Domain.Model.Courier;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.HelpDesk.Domain.Exceptions
{
    public class VncSessionStartFailedException : NVisionException
    {
        public VncSessionStartFailedException(StartVncSessionFailureReason failureReason) : base(failureReason.ToString(), ExceptionType.Undefined)
        {
        }
    }
}
