/*
 * Sets the message to the type name followed by "InvalidType".
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class InvalidTypeException : ArgumentExceptions
	{
		protected InvalidTypeException(string typeName)
			: base(typeName + "InvalidType")
		{ }
	}
}
