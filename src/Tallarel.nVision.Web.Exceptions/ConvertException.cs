/*
 * Conversion error carrying only an ExceptionType, with the framework's default message.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class ConvertException : AException
	{
		public ConvertException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
