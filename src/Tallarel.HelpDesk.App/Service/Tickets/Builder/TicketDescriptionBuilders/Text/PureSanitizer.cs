/*
 * HTML-encodes text so it shows literally; null, empty or whitespace-only input becomes an empty
 * string.
 */
using System.Web;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Text
{
    public class PureSanitizer
    {
        public string Sanitize(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }

            return HttpUtility.HtmlEncode(input);
        }
    }

}
