/*
 * Authentication error built with or without a message; ExceptionType defaults to Undefined in
 * both constructors.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class UnauthorizedException : AException
	{
		public UnauthorizedException(string msg, ExceptionType exceptionType = ExceptionType.Undefined) : base(msg, exceptionType)
		{ }
		
		public UnauthorizedException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
