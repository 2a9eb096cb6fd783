/*
 * Tells whether an HTML fragment has no visible content: it is null or whitespace, or only
 * whitespace remains after removing every tag except img.
 */
using System.Text.RegularExpressions;

namespace Tallarel.Core.App.Helper.Utils
{
    public static class StringExtensions
    {
        public static bool IsNullEmptyHtml(this string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return true;

            // img tags are kept, so a fragment containing only an image counts as content. "<p>
            // </p>" becomes " ", so the method returns true. An entity such as &nbsp; is not a
            // tag, so it stays and counts as content.
            var cleanHtml = Regex.Replace(
                content,
                @"<(?!img\b)[^>]*>",
                string.Empty);

            return string.IsNullOrWhiteSpace(cleanHtml);
        }
    }
}
