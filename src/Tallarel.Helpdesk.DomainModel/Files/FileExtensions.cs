/*
 * Helpers for files: one removes or replaces characters in file names, and one returns an
 * expression-tree form of File.IsDetached that can be used inside queries.
 */
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DomainModel.Files
{
    public static class FileExtensions
    {
        /// <summary>
        /// Deletes every | &lt; &gt; : " / \ ? * ^ and turns each + % &amp; # into an underscore.
        /// For example, "a/b?c+d.txt" becomes "abc+d.txt" and then "abc_d.txt".
        /// </summary>
        public static string SanitizeFileName(this string fileName)
        {
            if (fileName == null)
            {
                return null;
            }

            var regex = new Regex(@"[|<>:""/\\?*^]{1,}");

            fileName = regex.Replace(fileName, string.Empty);

            var regexChars = new Regex(@"[+%&#]");

            return regexChars.Replace(fileName, "_");
        }

        public static Expression<System.Func<File, bool>> GetIsDetachedExpression()
        {
            // Must test the same six links as File.IsDetached.
            return (file) => file.Ticket == null && file.TicketCommentAddedEvent == null && file.PrivateMessage == null && file.RoomMessage == null && file.ArticleImage == null && file.ArticleAttachment == null;
        }
    }
}
