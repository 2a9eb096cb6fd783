/*
 * Prefixes the message with T's simple name, e.g. ArgumentException<string> gives
 * "StringArgumentException: ...".
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public sealed class ArgumentException<T> : ArgumentExceptions
	{
		public ArgumentException(string message, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(typeof(T).Name + "ArgumentException: " + message, exceptionType)
		{ }
	}
}
