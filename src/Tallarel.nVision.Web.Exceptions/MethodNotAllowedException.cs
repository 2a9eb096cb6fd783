/*
 * Error for a disallowed operation, built with or without a message; ExceptionType defaults to
 * Undefined.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class MethodNotAllowedException : AException
	{
		public MethodNotAllowedException(string msg, ExceptionType exceptionType = ExceptionType.Undefined) : base(msg, exceptionType)
		{ }
		
		public MethodNotAllowedException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
