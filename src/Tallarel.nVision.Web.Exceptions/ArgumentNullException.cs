/*
 * Builds the message from T's name plus "ArgumentNullException: ", e.g.
 * "StringArgumentNullException: ...".
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public sealed class ArgumentNullException<T> : ArgumentNullExceptions
	{
		public ArgumentNullException(string message, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(typeof(T).Name + "ArgumentNullException: " + message, exceptionType)
		{ }
	}
}
