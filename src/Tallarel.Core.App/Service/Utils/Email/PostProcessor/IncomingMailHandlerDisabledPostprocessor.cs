/*
 * Mail post-processor that, when built with removeSeparators true, parses the rendered HTML and
 * deletes separator and response-invitation elements plus any p or span marked nvision-remove-tag.
 * It then writes the remaining document back into the message content.
 */
using System.IO;
using System.Linq;
using System.Text;
using Tallarel.Core.Domain.Model.Utils.Email;
using HtmlAgilityPack;

namespace Tallarel.Core.App.Service.Utils.Email.PostProcessor
{
    public class IncomingMailHandlerDisabledPostprocessor : IMailPostProcessor
    {
        private readonly bool _removeSeparators;

        public IncomingMailHandlerDisabledPostprocessor(bool removeSeparators)
        {
            _removeSeparators = removeSeparators;
        }

        /// <summary>
        /// Returns the constructor flag, so with false the generator never calls Process and the
        /// content keeps these elements.
        /// </summary>
        public bool CanProcess()
        {
            return _removeSeparators;
        }

        public void Process(OutgoingEmailMessage message)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(message.Content);

            TryRemoveParagraph(htmlDocument, "p", "separate");
            TryRemoveParagraph(htmlDocument, "span", "response-invitation");
            TryRemoveParagraph(htmlDocument, "p", "nvision-remove-tag");
            TryRemoveParagraph(htmlDocument, "span", "nvision-remove-tag");

            message.Content = ToString(htmlDocument);
        }

        private string ToString(HtmlDocument doc)
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (StringWriter stringWriter = new StringWriter(stringBuilder))
            {
                doc.Save(stringWriter); // doc is of type HtmlDocument
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Class must match exactly, so an element with extra classes is not matched.
        /// Every matching element is removed.
        /// </summary>
        private void TryRemoveParagraph(HtmlDocument doc, string tagName, string className)
        {
            // For ("p", "separate") the query is .//p[@class="separate"], searched at any depth
            // below the document node.
            string xQueryContent = ".//" + tagName + "[@class=\"" + className + "\"]";
            var htmlNodes = doc.DocumentNode.SelectNodes(xQueryContent);
            // HtmlAgilityPack gives null rather than an empty collection when nothing matches.
            if (htmlNodes == null)
                return;
            // The matches are copied first so that removing nodes does not disturb the
            // enumeration; a removed node takes its descendants with it.
            foreach (HtmlNode htmlNode in htmlNodes.ToList())
                htmlNode.ParentNode.RemoveChild(htmlNode);
        }
    }
}
