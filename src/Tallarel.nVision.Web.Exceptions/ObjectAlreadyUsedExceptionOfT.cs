/*
 * Passes T's simple name, so ObjectAlreadyUsedException<string> gets the message
 * "StringAlreadyUsed".
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public sealed class ObjectAlreadyUsedException<T> : ObjectAlreadyUsedException where T : class
	{
		public ObjectAlreadyUsedException(ExceptionType exceptionType = ExceptionType.Undefined) : base(typeof(T).Name, exceptionType)
		{ }
	}
}
