/*
 * Makes unstyled tables visible in mail by giving them border="1" and a collapsed, full-width
 * style. The tables are found by a depth-first walk from the document node, and the document is
 * then written back.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using HtmlAgilityPack;

namespace Tallarel.Core.App.Service.Utils.Email.PostProcessor
{
    public class SetTableVisible : IMailPostProcessor
    {
        private const string BorderAttributeName = "border";
        private const string BorderAttributeValue = "1";
        private const string StyleAttributeName = "style";
        private const string StyleAttributeValue = "border-collapse: collapse; width: 100%";
        
        public bool CanProcess()
        {
            return true;
        }

        public void Process(OutgoingEmailMessage message)
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(message.Content);

            Process(htmlDocument.DocumentNode);
            message.Content = htmlDocument.DocumentNode.OuterHtml;
        }

        /// <summary>
        /// A style attribute that is present but empty, as in style="", counts as no style.
        /// </summary>
        private bool IsTableWithNoStyle(HtmlNode htmlNode)
        {
            return htmlNode.Name == "table" && (htmlNode.Attributes[StyleAttributeName] == null || string.IsNullOrEmpty(htmlNode.Attributes[StyleAttributeName].Value));
        }

        /// <summary>
        /// A matching table is changed but its children are not visited, so a table nested inside
        /// it stays as it is; a table that has a style is descended into.
        /// </summary>
        private void Process(HtmlNode htmlNode)
        {
            if (IsTableWithNoStyle(htmlNode))
            {
                SetVisible(htmlNode);
            }
            else
            {
                foreach (HtmlNode htmlNodeChild in htmlNode.ChildNodes)
                {
                    Process(htmlNodeChild);
                }
            }
        }

        private void SetVisible(HtmlNode table)
        {
            // SetAttributeValue overwrites an existing value, so border="0" becomes "1".
            table.SetAttributeValue(BorderAttributeName, BorderAttributeValue);
            table.SetAttributeValue(StyleAttributeName, StyleAttributeValue);
        }
    }
}
