/*
 * Finds a top-level gmail_extra div that holds a gmail_quote div and removes that outer div and
 * everything after it; null goes to the remover when nothing matches.
 */
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers
{
	/// <summary>
	/// Removes gmail quote on bottom of message added automatically
	/// </summary>
	internal class GmailQuotePrefixRemover : IAutoContentRemover
	{
		private const string PrefixPathToExtracted = "/div[@class=\"gmail_extra\"]/div[@class=\"gmail_quote\"]";
		
		public void Remove(HtmlDocument document, INodeRemover remover)
		{
			var prefixNode = document.DocumentNode.SelectSingleNode(PrefixPathToExtracted);
			remover.RemoveNodeAndBelow(prefixNode?.ParentNode);
		}
	}
}
