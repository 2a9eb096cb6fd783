/*
 * Abstract base for null-argument errors, deriving from ArgumentExceptions so handlers that catch
 * that type also catch these.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class ArgumentNullExceptions : ArgumentExceptions
	{
		protected ArgumentNullExceptions(ExceptionType exceptionType = ExceptionType.Undefined)
			: base(exceptionType)
		{ }

		protected ArgumentNullExceptions(string message, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(message, exceptionType)
		{ }
	}
}
