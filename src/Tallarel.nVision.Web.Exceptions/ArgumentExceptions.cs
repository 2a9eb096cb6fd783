/*
 * Abstract base for argument errors; both constructors default to ExceptionType.Undefined and pass
 * straight to AException.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class ArgumentExceptions : AException
	{
		protected ArgumentExceptions(ExceptionType exceptionType = ExceptionType.Undefined)
			: base(exceptionType)
		{ }

		protected ArgumentExceptions(string message, ExceptionType exceptionType = ExceptionType.Undefined) : base(message, exceptionType)
		{
		}
	}
}
