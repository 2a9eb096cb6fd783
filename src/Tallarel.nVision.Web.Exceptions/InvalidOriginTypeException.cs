/*
 * Error with no message of its own, only an ExceptionType code.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class InvalidOriginTypeException : AException
	{
		public InvalidOriginTypeException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
