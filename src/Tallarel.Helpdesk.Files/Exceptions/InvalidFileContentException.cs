/*
 * Raised by the upload validator when a file's name or bytes are rejected; it hands its message to
 * the base exception with an undefined exception type.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Files.Exceptions
{
    public sealed class InvalidFileContentException : ArgumentExceptions
    {
        public InvalidFileContentException(string message)
            : base(message, ExceptionType.Undefined)
        {
        }
    }
}
