/*
 * Extension that reduces an HTML fragment to text by joining the text of every leaf node with no
 * separator; for example, "<b>a</b><i>b</i>" becomes "ab".
 */
using System.Text;
using HtmlAgilityPack;

namespace Tallarel.Helpdesk.Search
{
    internal static class PlainTextHelper
    {
        public static string ToPlainText(this string htmlSource)
        {
            // Null, empty or whitespace input is returned unchanged without being parsed.
            if (string.IsNullOrWhiteSpace(htmlSource))
            {
                return htmlSource;
            }

            var result = new StringBuilder();
            var html = new HtmlDocument();
            html.LoadHtml(htmlSource);
            foreach (var node in html.DocumentNode.DescendantsAndSelf())
            {
                if (!node.HasChildNodes && !string.IsNullOrEmpty(node.InnerText))
                {
                    result.Append(node.InnerText);
                }
            }

            return result.ToString();
        }
    }
}
