/*
 * Parses HTML with HtmlAgilityPack, walks the tree depth-first removing elements not in
 * NodeWhitelist and attributes that are unlisted or fail their rule, then writes the document back
 * to a string. NodeWhitelist must be filled before Sanitize is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Tallarel.Helpdesk.DomainCore.Secure;
using HtmlAgilityPack;

namespace Tallarel.Helpdesk.HtmlSanitizers.WithFormatter
{
    public class WithFormattingSanitizer : IWithFormattingSanitizer
    {

        public readonly IDictionary<string, IDictionary<string, Predicate<string>>> NodeWhitelist =
            new Dictionary<string, IDictionary<string, Predicate<string>>>();

        public string Sanitize(string html)
        {
            // Null or empty input is returned unchanged without parsing.
            if (string.IsNullOrEmpty(html))
            {
                return html;
            }

            var document = new HtmlDocument();
            document.LoadHtml(html);
            Sanitize(document.DocumentNode);
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            {
                document.Save(sw);
                sw.Flush();
            }
            return sb.ToString();
        }

        private void Sanitize(HtmlNode htmlNode)
        {
            // Text is kept as is; comment nodes are not text nodes and are dropped unless
            // "#comment" is whitelisted.
            if (htmlNode is HtmlTextNode)
            {
                return;
            }

            // The document root has no parent and is exempt; removing an element discards its text
            // and children too.
            if (htmlNode.ParentNode != null && !NodeWhitelist.ContainsKey(htmlNode.Name))
            {
                htmlNode.ParentNode.RemoveChild(htmlNode);
                return;
            }

            Sanitize(htmlNode.Attributes);

            // ToArray copies the children first because removing one alters ChildNodes during the
            // loop.
            foreach (HtmlNode childNode in htmlNode.ChildNodes.ToArray())
            {
                Sanitize(childNode);
            }
        }

        private void Sanitize(HtmlAttributeCollection htmlAttributeCollection)
        {
            // The early return keeps First() from throwing on an element with no attributes.
            if (!htmlAttributeCollection.Any())
            {
                return;
            }

            HtmlNode node = htmlAttributeCollection.First().OwnerNode;
            IDictionary<string, Predicate<string>> nodeRules = NodeWhitelist[node.Name];
            // An attribute goes if its name is unlisted or its rule rejects the value; ToArray
            // lets removal happen safely inside the loop.
            foreach (HtmlAttribute currentAttribute in htmlAttributeCollection.Where(currentAttribute => !nodeRules.ContainsKey(currentAttribute.Name) ||
                                                                                      nodeRules[currentAttribute.Name] != null && !nodeRules[currentAttribute.Name].Invoke(currentAttribute.Value))
                .ToArray())
            {
                node.Attributes.Remove(currentAttribute);
            }
        }
    }
}
