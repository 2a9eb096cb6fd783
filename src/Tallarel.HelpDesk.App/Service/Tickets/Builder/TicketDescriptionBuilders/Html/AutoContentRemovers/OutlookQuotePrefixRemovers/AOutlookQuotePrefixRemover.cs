/*
 * Finds the bordered separator div above an Outlook quoted reply and removes its enclosing div and
 * everything after it. Subclasses supply only the border colour, from which two XPaths are built,
 * one with centimetre padding and one with inch padding.
 */
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers.OutlookQuotePrefixRemovers
{
	internal abstract class AOutlookQuotePrefixRemover : IAutoContentRemover
	{
		private const string WordClass = "WordSection1";

		private readonly string _quoteXPathCentimiters;
		private readonly string _quoteXPathInches;

		protected AOutlookQuotePrefixRemover(string borderColour)
		{
			_quoteXPathInches = CreateXPath(borderColour, "in");
			_quoteXPathCentimiters = CreateXPath(borderColour, "cm");
		}

		public void Remove(HtmlDocument input, INodeRemover remover)
		{
			remover.RemoveNodeAndBelow(FindSeparator(input));
		}

		private string CreateXPath(string borderColour, string units)
		{
			// For colour E1E1E1 and cm this gives "border:none;border-top:solid #E1E1E1
			// 1.0pt;padding:3.0pt 0cm 0cm 0cm", which must match the style attribute exactly.
			var style = $"border:none;border-top:solid #{borderColour} 1.0pt;padding:3.0pt 0{units} 0{units} 0{units}";
			return $"/html/body/div[@class=\"{WordClass}\"]/div/div[@style=\"{style}\"]";
		}

		private HtmlNode FindSeparator(HtmlDocument input)
		{
			var separator = input.DocumentNode.SelectSingleNode(_quoteXPathCentimiters) 
			         ?? input.DocumentNode.SelectSingleNode(_quoteXPathInches);
			
			if (separator != null)
				separator = separator.ParentNode;

			return separator;
		}
	}
}
