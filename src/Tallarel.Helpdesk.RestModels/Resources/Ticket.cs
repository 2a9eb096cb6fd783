/*
 * Empty abstract base; TicketForEndUser derives from it and adds every ticket field.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
	public abstract class Ticket
	{
	}
}
