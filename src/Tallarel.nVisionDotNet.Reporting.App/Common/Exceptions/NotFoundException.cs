/*
 * Closes the shared generic not-found exception over this module's ErrorCode and seals it. The
 * three constructors take the missing item's identifier as a Guid, string or int, and each passes
 * it to the base with the code and message.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions
{
    public sealed class NotFoundException : Tallarel.nVisionDotNet.Common.App.Exceptions.NotFoundException<ErrorCode>
    {
        public NotFoundException(Guid identifier,
            ErrorCode errorCode,
            string message)
            : base(identifier, errorCode, message)
        {
        }
        public NotFoundException(string identifier,
            ErrorCode errorCode,
            string message)
            : base(identifier, errorCode, message)
        {
        }
        public NotFoundException(int identifier,
            ErrorCode errorCode,
            string message)
            : base(identifier, errorCode, message)
        {
        }
    }
}
