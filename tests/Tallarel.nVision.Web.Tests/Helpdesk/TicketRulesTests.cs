/*
 * Tests the helpdesk Ticket entity in memory, without a database. It checks how the mail
 * constructor numbers receiving addresses, how attachments and inline images are ordered and
 * replaced, how last-update dates follow comment events, and what deletion clears. The two static
 * users differ only in role, and that role is what the ByAdminOrAgent assertions depend on. Tests
 * that pin the clock through SystemTime rely on Dispose resetting it, because xUnit builds and
 * disposes a fresh instance of the class for every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Xunit;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The rules the helpdesk's ticket entity keeps when a ticket is created and updated.
    /// </summary>
    public class TicketRulesTests : IDisposable
    {
        /// <summary>
        /// The agent's role is what makes a comment it writes count as ByAdminOrAgent in the update
        /// test.
        /// </summary>
        private static readonly User Agent = new User { Id = 1, UserRoleHd = UserRoleHd.Agent };
        private static readonly User EndUser = new User { Id = 2, UserRoleHd = UserRoleHd.EndUser };

        /// <summary>
        /// Runs after each test, so a clock pinned with SetNowDateTime never leaks into the next
        /// test.
        /// </summary>
        public void Dispose() => SystemTime.ResetNowToUtcDate();

        [Fact]
        public void TicketFromMail_NumbersCcAfterTo_AndComesFromMail()
        {
            // This is the overload taking To and Cc lists. The test expects it to set Source to
            // Mail and to store the plain-text argument as the description's search phrases.
            var ticket = new Ticket(EndUser, EndUser, "Printer", "<p>jam</p>", "jam", new Category("Hardware"), new Priority(),
                new[] { "a@x", "b@x" }, new[] { "c@x" });

            Assert.Equal(TicketSource.Mail, ticket.Source);
            Assert.Equal(TicketStatus.New, ticket.Status);
            Assert.Equal("jam", ticket.DescriptionSearchPhrases);
            // The order runs across both lists: the two To addresses get 0 and 1, and the Cc
            // address continues at 2 instead of restarting at 0.
            Assert.Equal(new[] { ("a@x", 0, TicketMailReceivingAddressType.To), ("b@x", 1, TicketMailReceivingAddressType.To), ("c@x", 2, TicketMailReceivingAddressType.Cc) },
                ticket.MailReceivingAddresses.Select(a => (a.Email, a.Order, a.Type)));
        }

        [Fact]
        public void Attachments_CountUpFromZero_ImagesDownFromMinusOne_AndReplacingImagesKeepsFiles()
        {
            var ticket = new Ticket(EndUser, EndUser, "s", "d", new Category("c"), new Priority());
            ticket.AddAttachments(new[] { NewFile(), NewFile() });
            ticket.AddImages(new[] { NewFile() });
            ticket.AddAttachments(new[] { NewFile() });
            ticket.AddImages(new[] { NewFile() });
            // The two sequences continue independently across interleaved calls: attachments get
            // 0, 1 and then 2, while images get -1 and then -2.
            Assert.Equal(new short[] { 0, 1, -1, 2, -2 }, ticket.Attachments.Select(a => a.Order));

            // Replacing drops both old images (-1 and -2) but keeps the attachments 0, 1 and 2,
            // and the new image starts again at -1.
            ticket.ReplaceImages(new[] { NewFile() });
            Assert.Equal(new short[] { 0, 1, 2, -1 }, ticket.Attachments.Select(a => a.Order));
        }

        [Fact]
        public void Update_InternalCommentMovesOnlyTheAgentsLastUpdate_AndDeleteClearsTheText()
        {
            // The clock is pinned so that each event gets a known timestamp; the internal comment
            // is created one hour after the public one.
            var created = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            SystemTime.SetNowDateTime(created, true);
            var ticket = new Ticket(EndUser, EndUser, "s", "d", new Category("c"), new Priority());
            var publicComment = new TicketCommentAddedEvent(new Origin(OriginType.User) { User = EndUser }, ticket, "hello");
            ticket.Events.Add(publicComment);
            SystemTime.SetNowDateTime(created.AddHours(1), true);
            var internalComment = new TicketCommentAddedEvent(new Origin(OriginType.User) { User = Agent }, ticket, "note", isInternal: true);
            ticket.Events.Add(internalComment);

            // LastUpdateDate takes the newest event, the internal comment at creation plus one
            // hour. LastUpdateDateForEndUser ignores that comment and stays at the public
            // comment's time.
            ticket.UpdateLastUpdateDate();

            Assert.Equal(created.AddHours(1), ticket.LastUpdateDate);
            Assert.Equal(created, ticket.LastUpdateDateForEndUser);
            // The flag follows the role of the origin user: the end user gives false and the agent
            // gives true.
            Assert.False(publicComment.ByAdminOrAgent);
            Assert.True(internalComment.ByAdminOrAgent);

            // Delete both marks the ticket and blanks its text, leaving the subject and the
            // description empty strings.
            ticket.Delete();
            Assert.True(ticket.Deleted);
            Assert.Equal(string.Empty, ticket.Subject);
            Assert.Equal(string.Empty, ticket.GetDescription());
        }

        /// <summary>
        /// A one-byte file whose content is irrelevant; each call yields a new instance to attach.
        /// </summary>
        private static File NewFile() => new File("f.txt", new byte[] { 1 }, "text/plain");
    }
}
