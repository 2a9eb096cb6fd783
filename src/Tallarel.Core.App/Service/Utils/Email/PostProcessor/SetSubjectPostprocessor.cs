/*
 * Moves the text of the rendered HTML's first title element into the message subject and cuts that
 * element out of the content.
 */
using System.Net;
using System.Text.RegularExpressions;
using Tallarel.Core.Domain.Model.Utils.Email;

namespace Tallarel.Core.App.Service.Utils.Email.PostProcessor
{
    public class SetSubjectPostprocessor : IMailPostProcessor
    {
        /// <summary>
        /// The opening tag may carry attributes, and the text must be at least one character and
        /// cannot contain &lt;/title&gt;; Singleline lets it span lines. For example, &lt;title
        /// lang="en"&gt;A &amp;amp; B&lt;/title&gt; captures "A &amp;amp; B".
        /// </summary>
        private readonly Regex _titleRegex = new Regex(@"<title((?!>).)*>(?<actualTitle>((?!</title>).)+)</title>", RegexOptions.Singleline);

        public bool CanProcess()
        {
            return true;
        }

        public void Process(OutgoingEmailMessage message)
        {
            var match = _titleRegex.Match(message.Content);
            var titleGroup = match.Groups["actualTitle"];
            if (!titleGroup.Success)
            {
                throw new System.InvalidOperationException("Template does not contain valid title tags. [" + message.Content + "]");
            }
            string title = titleGroup.Value;

            // Decoding turns the example into "A & B".
            title = WebUtility.HtmlDecode(title);

            message.Content = message.Content.Remove(match.Index, match.Length);
            message.Subject = title;

            // This check runs after the title element has been removed and the subject set.
            if (string.IsNullOrEmpty(title))
            {
                throw new System.InvalidOperationException($"Title is null or empty. [{message}]");
            }
        }
    }
}
