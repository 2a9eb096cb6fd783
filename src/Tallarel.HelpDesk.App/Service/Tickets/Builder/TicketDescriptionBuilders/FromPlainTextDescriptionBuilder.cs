/*
 * Converts plain e-mail text into HTML paragraphs: the text is HTML-encoded first, so any markup
 * in it shows literally, and then each non-empty line is wrapped in its own p element.
 */
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Text;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders
{
    public class FromPlainTextDescriptionBuilder
    {
        private readonly PureSanitizer _pureSanitizer;

        public FromPlainTextDescriptionBuilder()
        {
            _pureSanitizer = new PureSanitizer();
        }

        public string Build(string input)
        {
            var resultHtml = _pureSanitizer.Sanitize(input);
            resultHtml = LinesToParagraphs(resultHtml);

            return resultHtml;
        }

        /// <summary>
        /// Splits only on \n and drops zero-length pieces, so "a\n\nb" becomes
        /// &lt;p&gt;a&lt;/p&gt;&lt;p&gt;b&lt;/p&gt;, a CRLF line keeps its trailing \r, and a line
        /// of spaces still gets a paragraph.
        /// </summary>
        private string LinesToParagraphs(string input)
        {
            var lines = input.Split(new[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            var result = string.Empty;

            foreach (var line in lines)
            {
                result += "<p>" + line + "</p>";
            }

            return result;
        }
    }
}
