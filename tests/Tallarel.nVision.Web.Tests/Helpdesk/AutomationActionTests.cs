/*
 * Checks through direct Equals calls which ticket automation actions count as equal, with no store
 * involved. Comment actions compare their text and their set of files regardless of order, and
 * also their type. A subject extension compares its text with case kept.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Xunit;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Updating an automation keeps an action that equals one it already has; these are the
    /// equality rules of the ticket actions.
    /// </summary>
    public class AutomationActionTests
    {
        [Fact]
        public void CommentActions_AreEqualWithTheSameTextAndFilesInAnyOrder_ButNotWithAnotherFileOrType()
        {
            // All files have empty content and the same media type, so file c differs from a and b
            // only by its name.
            var a = new File("a", new byte[0], "text/plain");
            var b = new File("b", new byte[0], "text/plain");
            var comment = new AddPublicCommentToTicketAction("Thanks", new List<File> { a, b }, new List<Article>());

            // The same files in reverse order still count as equal.
            Assert.True(comment.Equals(new AddPublicCommentToTicketAction("Thanks", new List<File> { b, a }, new List<Article>())));
            Assert.False(comment.Equals(new AddPublicCommentToTicketAction("Thanks", new List<File> { a, new File("c", new byte[0], "text/plain") }, new List<Article>())));
            // An internal comment with the same text and files is not equal to a public one.
            Assert.False(comment.Equals(new AddInternalCommentToTicketAction("Thanks", new List<File> { a, b }, new List<Article>())));
            // A null text counts as equal to an empty one.
            Assert.True(new AddPublicCommentToTicketAction(null, new List<File>(), new List<Article>()).Equals(
                new AddPublicCommentToTicketAction("", new List<File>(), new List<Article>())));
        }

        [Fact]
        public void SubjectExtension_IsEqualOnlyToTheSameText()
        {
            Assert.True(new ExtendTicketSubjectAction("[VIP]").Equals(new ExtendTicketSubjectAction("[VIP]")));
            // Case counts: "[VIP]" and "[vip]" are not equal.
            Assert.False(new ExtendTicketSubjectAction("[VIP]").Equals(new ExtendTicketSubjectAction("[vip]")));
        }
    }
}
