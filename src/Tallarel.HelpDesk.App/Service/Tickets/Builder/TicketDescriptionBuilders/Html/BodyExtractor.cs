/*
 * Moves the content of an HTML document under one div in a fresh document, taking the children of
 * html/body, else of html, else of the document root.
 */
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html
{
    public class BodyExtractor
    {
        public HtmlDocument Extract(HtmlDocument input)
        {
            var body = input.DocumentNode.SelectSingleNode("html/body") ?? input.DocumentNode.SelectSingleNode("html") ?? input.DocumentNode;

            var doc = new HtmlDocument();
            var div = doc.CreateElement("div");
            doc.DocumentNode.AppendChild(div);
            div.AppendChildren(body.ChildNodes);
            return doc;
        }
    }
}
