/*
 * Closes the shared generic conflict exception over this module's ErrorCode, so callers pass only
 * a code, an optional additional-data object and a message.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions
{
    public class ConflictException : Tallarel.nVisionDotNet.Common.App.Exceptions.ConflictException<ErrorCode>
    {
        public ConflictException(ErrorCode errorCode,
            string message)
            : base(errorCode, message)
        {
        }
        public ConflictException(ErrorCode errorCode,
            object additionalData,
            string message)
            : base(errorCode, additionalData, message)
        {
        }
    }
}
