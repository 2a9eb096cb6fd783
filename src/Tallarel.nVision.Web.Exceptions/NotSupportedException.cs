/*
 * Shares its name with System.NotSupportedException, so files that import both namespaces need a
 * qualified name or an alias.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class NotSupportedException : AException
	{
		public NotSupportedException(string msg, ExceptionType exceptionType = ExceptionType.Undefined) : base(msg, exceptionType)
		{ }
		
		public NotSupportedException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
