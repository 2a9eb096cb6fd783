/*
 * Contract offering two methods for removing a given HtmlAgilityPack node.
 */
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html
{
	public interface INodeRemover
	{
		void RemoveNode(HtmlNode node);
		void RemoveNodeAndBelow(HtmlNode node);
	}
}
