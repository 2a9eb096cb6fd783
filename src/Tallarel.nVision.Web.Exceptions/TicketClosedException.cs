/*
 * Argument error fixed to ExceptionType.TicketClosed, prefixing the message with the class name.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class TicketClosedException : ArgumentExceptions
	{        
	    public TicketClosedException(string message) : base("TicketClosedException: " + message, ExceptionType.TicketClosed) { }
	}
}
