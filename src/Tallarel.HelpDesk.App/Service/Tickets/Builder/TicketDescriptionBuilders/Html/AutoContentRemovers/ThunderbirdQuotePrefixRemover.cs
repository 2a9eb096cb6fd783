/*
 * Removes a Thunderbird citation line and everything after it.
 */
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers
{
	internal class ThunderbirdQuotePrefixRemover : IAutoContentRemover
	{
		private const string WroteClass = "moz-cite-prefix";
		/// <summary>
		/// Matches only a direct body child div with class moz-cite-prefix holding at most one br,
		/// so a multi-line div with that class is kept.
		/// </summary>
		private readonly string _separtorXPath = $"/html/body/div[@class=\"{WroteClass}\" and not(count(.//br) > 1)]";

		public void Remove(HtmlDocument document, INodeRemover remover)
		{
			remover.RemoveNodeAndBelow(FindSeparator(document));
		}
		
		private HtmlNode FindSeparator(HtmlDocument doc)
		{
			var prefixNode = doc.DocumentNode.SelectSingleNode(_separtorXPath);
			return prefixNode;
		}
	}
}
