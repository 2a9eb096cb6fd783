/*
 * General message-bearing error whose ExceptionType defaults to Undefined; NVisionNotConnected
 * derives from it.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class NVisionException : AException
	{
		public NVisionException(string message, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(message, exceptionType)
		{ }
	}
}
