using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Tallarel.Helpdesk.Tickets.Extensions
{
    /// <summary>
    /// The searchable form of rich content (ticket descriptions, comments): its plain text, with
    /// markup dropped, entities decoded and white space collapsed.
    /// </summary>
    public static class SearchPhrasesExtensions
    {
        public static string ExtractSearchPhrases(this string content)
        {
            if (string.IsNullOrEmpty(content))
                return content;

            var document = new HtmlDocument();
            document.LoadHtml(content);
            var texts = document.DocumentNode.DescendantsAndSelf()
                .Where(n => n.NodeType == HtmlNodeType.Text && n.ParentNode?.Name != "script" && n.ParentNode?.Name != "style")
                .Select(n => HtmlEntity.DeEntitize(n.InnerText));

            return Regex.Replace(string.Join(" ", texts), @"\s+", " ").Trim();
        }
    }
}
