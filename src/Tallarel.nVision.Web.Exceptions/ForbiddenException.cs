/*
 * Access-denied error, built with or without a message; the type code defaults to Undefined.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class ForbiddenException : AException
	{
		public ForbiddenException(string msg, ExceptionType exceptionType = ExceptionType.Undefined) : base(msg, exceptionType)
		{ }
		
		public ForbiddenException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
