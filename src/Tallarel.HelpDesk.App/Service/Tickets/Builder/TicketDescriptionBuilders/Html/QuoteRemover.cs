using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.App;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.nVision.Web.DomainCore;
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html
{
	/// <summary>
	/// Finds the "respond above this line" marker and cuts it and all content below it.
	/// </summary>
	public class QuoteRemover
	{
		private readonly string[] _separators;
		private string[] _initialQuote =
		{
			"Proszę odpisywać powyżej tej linii",//PL
			"Proszę nie pisać poniżej tej linii",//PL
			"Please respond above this line", //EN
			"Please do not write below this line", //EN
			"Bitte unterhalb dieser Linie nicht schreiben.", //DE
			"Bitte unterhalb dieser Linie nicht schreiben", //DE
			"Bitte antworten Sie oberhalb dieser Linie", //DE
			"Por favor, no escribir debajo de esta línea", //ES
			"Por favor, responde encima de esta línea", //ES
		};
		
		private string[] _borders = { "##", "&#8593;" , "↑"};
		
		/// <summary>
		/// Builds the marker list from the fixed phrases plus the translated template phrase for
		/// every culture not marked Obsolete. Empty translations are skipped.
		/// </summary>
		public QuoteRemover(ICoreModuleConfig coreModuleConfig)
		{
			var data = new List<string>();
			var type = typeof(Culture);
			foreach (Culture element in System.Enum.GetValues(type))
			{
                var obsoleteAttribute = type.GetField(element.ToString()).GetCustomAttributes(typeof(System.ObsoleteAttribute), false);
				if (!obsoleteAttribute.Any())
				{
					var translationService = new TranslationService(element, coreModuleConfig);
					var translationResult = translationService.GetTranslation("EmailTemplates.RespondAbove");
					var result = translationResult.Result;
					if (!string.IsNullOrEmpty(result))
						data.Add(result);
				}
			}

			// Each phrase becomes one marker per border style. "Please respond above this line"
			// gives "## Please respond above this line ##", "&#8593; Please respond above this
			// line" and "↑ Please respond above this line".
			_separators = _initialQuote
				.Union(data)
				.Distinct()
				.SelectMany(separator => _borders.Select(border => border == "##" ? border+ " " + separator + " " + border : border+ " "+ separator)).ToArray();
		}
		
		public IEnumerable<string> Separators => _separators;

		public void Remove(HtmlDocument doc, INodeRemover remover)
		{
			// When no marker is found the remover gets null, which it ignores, so the document
			// stays unchanged.
			remover.RemoveNodeAndBelow(FindSeparator(doc.DocumentNode));
		}

		private HtmlNode FindSeparator(HtmlNode node)
		{
			if (node.NodeType == HtmlNodeType.Text) 
				return FindSeparator(node as HtmlTextNode);

			// Depth-first search in document order. The first match wins.
			return node.ChildNodes.Select(FindSeparator).FirstOrDefault(separator => separator != null);
		}

		private HtmlNode FindSeparator(HtmlTextNode textNode)
		{
			// Newlines are turned into spaces so a marker split across lines still matches with
			// StartsWith.
			var nodeNoNewLine = textNode.InnerText.Replace("\r\n", " ").Replace("\n", " ").Trim();

			HtmlNode result = _separators.Any(s => nodeNoNewLine.StartsWith(s))
				? textNode
				: null;

			// When the text is the only child of its parent element, the parent is returned
			// instead of the text, so its wrapper is removed too. Otherwise, or directly under
			// the document root, the text node is returned as it is.
			if (result != null && result.ParentNode.Name != "#document" && result.ParentNode.ChildNodes.Count == 1) 
				result = result.ParentNode;

			return result;
		}
	}
}
