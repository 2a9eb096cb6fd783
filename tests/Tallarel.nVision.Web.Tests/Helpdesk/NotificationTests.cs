/*
 * Tests notification behaviour in memory. Ticket statuses report their notification types through
 * a callback. Ticket notifications are built from a ticket. NotificationRepository runs over a
 * Context whose Notifications set is an InMemoryDbSet, so its lookups and updates act on a list.
 * NewTicket supplies tickets with a chosen display id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Notifications;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Which notifications a ticket change gives, what they keep of the ticket, and how the
    /// notification repository marks them for their recipients.
    /// </summary>
    public class NotificationTests
    {
        /// <summary>
        /// A new Context per test gives the repository an empty, list-backed Notifications set.
        /// </summary>
        private class Context : INotificationContext
        {
            public IDbSet<Notification> Notifications { get; set; } = new InMemoryDbSet<Notification>();
        }

        /// <summary>
        /// Only Id is set. RecipientId in the assertions is expected to equal these ids.
        /// </summary>
        private static readonly User Anna = new User { Id = 1 }, Bob = new User { Id = 2 };

        [Fact]
        public void StatusChange_NotifiesWatchersByWhoChangedIt_ButANewTicketGivesNoNotification()
        {
            var types = new List<NotificationType>();
            // NotifyByUser and NotifyByAutomation take an Action; types.Add records each reported
            // type in call order.
            TicketStatus.Solved.NotifyByUser(types.Add);
            TicketStatus.Solved.NotifyByAutomation(types.Add);
            TicketStatus.New.NotifyByUser(types.Add);

            // The array is compared in order, and the New status must have added nothing.
            Assert.Equal(new[] { NotificationType.StatusChangedSolvedChangedByUser_Watcher, NotificationType.StatusChangedSolvedChangedByAutomation_Watcher }, types.ToArray());
        }

        [Fact]
        public void TicketNotification_KeepsTheTicketAsItWasAndStartsUnread()
        {
            var ticket = NewTicket(7, "Printer");
            var notification = new TicketAssignmentFailedNotification(NotificationType.TicketAutoAssigned_Assignee, Anna, ticket);
            // Deleting after construction checks that the notification does not follow the
            // ticket's later state.
            ticket.Delete();

            // The tuple checks all five values in one assertion. RecipientId 1 is the id of the
            // recipient Anna.
            Assert.Equal((7, "Printer", false, false, 1), (notification.TicketDisplayId, notification.TicketSubject, notification.TicketDeleted, notification.IsRead, notification.RecipientId));
        }

        [Fact]
        public void Repository_MarksOnlyTheRecipientsNotifications_AndTheDeletedTicketsForEveryone()
        {
            var context = new Context();
            // HandlerTests.Fake.Of supplies the event bus and the origin context the repository
            // needs.
            var repository = new NotificationRepository(context, HandlerTests.Fake.Of<Tallarel.HelpDesk.Domain.IEventBus>(), HandlerTests.Fake.Of<Tallarel.HelpDesk.Domain.IOriginContext>());
            var ticket7 = NewTicket(7, "a");
            var annaOn7 = new TicketAssignmentFailedNotification(NotificationType.TicketAutoAssigned_Assignee, Anna, ticket7);
            var bobOn7 = new TicketAssignmentFailedNotification(NotificationType.TicketAutoAssigned_Assignee, Bob, ticket7);
            var annaOn8 = new TicketAssignmentFailedNotification(NotificationType.TicketAutoAssigned_Assignee, Anna, NewTicket(8, "b"));
            foreach (var n in new[] { annaOn7, bobOn7, annaOn8 }) repository.Add(n);

            // Takes the ticket's display id, not its entity id, and the recipient's user id.
            repository.UserTicketNotificationsMarkAsRead(7, Anna.Id);
            Assert.Equal(new[] { true, false, false }, new[] { annaOn7.IsRead, bobOn7.IsRead, annaOn8.IsRead });
            // Bob's unread notification on ticket 7 is absent because the list is per recipient.
            Assert.Equal(new[] { annaOn8.Id }, repository.GetUserUnreadNotifications(Anna.Id).Select(n => n.Id));

            // A notification of another recipient counts as not found for this user, so nothing is
            // marked.
            Assert.Throws<NotFoundException<Notification>>(() => repository.MarkNotificationAsRead(Anna.Id, bobOn7.Id));
            repository.MarkNotificationAsNotRead(Anna.Id, annaOn7.Id);
            Assert.False(annaOn7.IsRead);

            // Marks by display id for every recipient, leaving ticket 8's notification untouched.
            repository.MarkTicketsInNotificationsAsDeleted(7);
            Assert.Equal(new[] { true, true, false }, new[] { annaOn7.TicketDeleted, bobOn7.TicketDeleted, annaOn8.TicketDeleted });
        }

        private static Ticket NewTicket(int displayId, string subject)
        {
            var ticket = new Ticket(Anna, Anna, subject, "d", new Category("c"), new Priority());
            // The Ticket constructor takes no display id, so the test sets the DisplayId property
            // by reflection.
            typeof(Ticket).GetProperty(nameof(Ticket.DisplayId)).SetValue(ticket, displayId);
            return ticket;
        }
    }
}
