/*
 * Closes the shared generic forbidden exception over this module's ErrorCode, so callers pass only
 * a code, an optional additional-data object and a message.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions
{
    public class ForbiddenException : Tallarel.nVisionDotNet.Common.App.Exceptions.ForbiddenException<ErrorCode>
    {
        public ForbiddenException(ErrorCode errorCode,
            string message)
            : base(errorCode, message)
        {
        }
        public ForbiddenException(ErrorCode errorCode,
            object additionalData,
            string message)
            : base(errorCode, additionalData, message)
        {
        }
    }
}
