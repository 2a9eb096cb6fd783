/*
 * Escapes every < and > in the input as &lt; and &gt;, leaving all other characters unchanged.
 */
using System.Text;
using Tallarel.Helpdesk.DomainCore.Security;

namespace Tallarel.Helpdesk.HtmlSanitizers
{
    internal class PureSanitizer : IInputSanitizer
    {
        public string Sanitize(string input)
        {
            var sb = new StringBuilder(input)
                .Replace("<", "&lt;")
                .Replace(">", "&gt;");
            return sb.ToString();
        }
    }
}
