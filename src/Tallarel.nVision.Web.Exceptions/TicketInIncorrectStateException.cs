/*
 * Argument error fixed to ExceptionType.TicketInIncorrectState, prefixing the message with the
 * class name.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class TicketInIncorrectStateException : ArgumentExceptions
	{
	    public TicketInIncorrectStateException(string message) : base("TicketInIncorrectStateException: " + message, ExceptionType.TicketInIncorrectState) { }
	}
}
