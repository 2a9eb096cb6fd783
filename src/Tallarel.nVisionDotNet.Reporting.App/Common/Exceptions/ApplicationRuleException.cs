/*
 * Closes the shared generic application-rule exception over this module's ErrorCode, so callers
 * pass just a code and a message.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions
{
    public class ApplicationRuleException : Tallarel.nVisionDotNet.Common.App.Exceptions.ApplicationRuleException<ErrorCode>
    {
        public ApplicationRuleException(ErrorCode errorCode,
            string message)
            : base(errorCode, message)
        {
        }
        /// <summary>
        /// The additionalData object goes to the base unchanged, along with the code and message.
        /// </summary>
        public ApplicationRuleException(ErrorCode errorCode,
            object additionalData,
            string message)
            : base(errorCode, additionalData, message)
        {
        }
    }
}
