/*
 * Builds the message by appending "AlreadyUsed" to the given type name.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class ObjectAlreadyUsedException : AException
	{
		public ObjectAlreadyUsedException(string typeName, ExceptionType exceptionType = ExceptionType.Undefined) : base(typeName + "AlreadyUsed", exceptionType)
		{ }
	}
}
