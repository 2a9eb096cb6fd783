/*
 * An ArgumentExceptions subtype whose parameterless constructor passes ExceptionType.Undefined to
 * its base.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestApi.Exceptions
{
    public class NoFilesReceived : ArgumentExceptions
    {
        public NoFilesReceived() : base(ExceptionType.Undefined)
        {
        }
    }
}
