/*
 * Exception named for a refused removal of the default category; its base receives
 * default(ExceptionType) and no message.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Categories.Exceptions
{
    public class CannotRemoveDefaultCategoryException : ArgumentExceptions
    {
        public CannotRemoveDefaultCategoryException() : base(default(ExceptionType))
        {
        }
    }
}
