/*
 * Runs Helpdesk application services and notification generators through HelpdeskDatabase.Run
 * against a real PostgreSQL database, then checks what they stored or sent. One database is shared
 * by all tests in the class, so each test adds its own tickets and never relies on row counts it
 * did not cause. E-mail generators are replaced by a recorder of receiver ids and notification
 * types, and stored notifications are read back through a fresh context. Each approval job runs
 * twice, to show that a second run sends and stores nothing more.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.Approval;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.GeneralNotifications.Tickets.Approval;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The custom filtering views a support user gets, and the notices a new ticket and a ticket
    /// awaiting approval send, on PostgreSQL through the Helpdesk installers.
    /// </summary>
    public class HelpdeskJobsTests : IClassFixture<HelpdeskDatabase>
    {
        /// <summary>
        /// Shared with every test in this class, so rows written by one test stay visible to the
        /// others.
        /// </summary>
        private readonly HelpdeskDatabase _database;

        public HelpdeskJobsTests(HelpdeskDatabase database) => _database = database;

        /// <summary>The e-mails a generator hands on, with the notification type each goes under.</summary>
        private class Mails<TTemplateData> : IHDEmailGenerator<TTemplateData> where TTemplateData : Tallarel.HelpDesk.Domain.Model.Utils.Email.ATemplateData
        {
            /// <summary>
            /// Keeps the order in which generators hand on mails, with the receiver's id and the
            /// notification type, which may be null.
            /// </summary>
            public readonly List<(int Receiver, NotificationType? Type)> Sent = new List<(int, NotificationType?)>();

            /// <summary>
            /// The template and every other field of the input are ignored; only the receiver and
            /// the type are recorded.
            /// </summary>
            public void Process<TTemplate>(TTemplateData input, NotificationType? notiType = null) where TTemplate : IEmailTemplate<TTemplateData> =>
                Sent.Add((input.Receiver.Id, notiType));
        }

        [Fact]
        public void CustomFiltering_GivesASupportUserItsDefaultViewsOnce_AndAnEndUserNone()
        {
            var (admin, endUser, _, _) = _database.Tickets;

            // The admin is set up twice across two separate runs, and the end user once. The
            // second call for the admin must not add a second filtering or more views.
            _database.Run<IUserCustomFilteringService, bool>(admin, s => { s.AddUserCustomFiltering(admin.Id); s.AddUserCustomFiltering(endUser.Id); return true; });
            _database.Run<IUserCustomFilteringService, bool>(admin, s => { s.AddUserCustomFiltering(admin.Id); return true; });

            using (var context = _database.Open())
            {
                // User and Views are loaded eagerly because the assertions read them after the
                // query runs.
                var filterings = context.UserCustomFilterings.Include(f => f.User).Include(f => f.Views).ToList();
                Assert.Equal(new[] { admin.Id }, filterings.Select(f => f.User.Id));
                // A single filtering, only the admin's, with four views in their Order sequence.
                Assert.Equal(new[] { ViewType.AllTickets, ViewType.AssignedToMe, ViewType.WatchedTickets, ViewType.NeedsMyApproval },
                    filterings[0].Views.OrderBy(v => v.Order).Select(v => v.ViewType).ToArray());
            }
        }

        [Fact]
        public void TicketAwaitingApprovalOfAll_NotifiesEveryUndecidedApproverOnce()
        {
            var (anna, bob, carol) = _database.Chat;
            // Carol has already accepted, so only anna and bob are undecided.
            var ticket = AwaitingApproval(ApprovalPathTypeEnum.All, TicketStatus.InApproval, (anna, ApprovalResultType.Pending), (bob, ApprovalResultType.Pending), (carol, ApprovalResultType.Accepted));
            var mails = new Mails<TicketTemplateData>();

            // The fake event bus goes in as an instance, so it replaces the throwing placeholder
            // Run would otherwise register.
            for (var i = 0; i < 2; i++)
                _database.Run<TicketAwaitsYourApprovalNotificationGenerator, bool>(anna, g => { g.CreateFirstNotifications(ticket.Id); return true; }, mails, HandlerTests.Fake.Of<Tallarel.HelpDesk.Domain.IEventBus>());

            // Two mails, not four, although the job ran twice; the receivers are sorted because
            // their order is not checked.
            Assert.Equal(new[] { (anna.Id, (NotificationType?)NotificationType.TicketAwaitsYourApproval), (bob.Id, NotificationType.TicketAwaitsYourApproval) },
                mails.Sent.OrderBy(m => m.Receiver));
            Assert.Equal(new[] { anna.Id, bob.Id }, Notified(ticket));
        }

        [Fact]
        public void TicketAwaitingApprovalOfOne_NotifiesTheFirstUndecidedApproverInOrder_AndOnlyWhileInApproval()
        {
            var (anna, bob, carol) = _database.Chat;
            // Approvers are ordered by position: carol (rejected), then bob, then anna. Bob is the
            // first undecided approver, so anna, who comes after him, is not notified.
            var inApproval = AwaitingApproval(ApprovalPathTypeEnum.Specified, TicketStatus.InApproval, (carol, ApprovalResultType.Rejected), (bob, ApprovalResultType.Pending), (anna, ApprovalResultType.Pending));
            // Same kind of approval path, but the ticket is Open and not InApproval.
            var open = AwaitingApproval(ApprovalPathTypeEnum.Specified, TicketStatus.Open, (anna, ApprovalResultType.Pending));
            var mails = new Mails<TicketTemplateData>();

            for (var i = 0; i < 2; i++)
                _database.Run<TicketAwaitsYourApprovalNotificationGenerator, bool>(anna, g => { g.CreateFirstNotifications(inApproval.Id); g.CreateFirstNotifications(open.Id); return true; }, mails, HandlerTests.Fake.Of<Tallarel.HelpDesk.Domain.IEventBus>());

            // The mail list is unsorted here because there is at most one mail.
            Assert.Equal(new[] { bob.Id }, mails.Sent.Select(m => m.Receiver));
            Assert.Equal(new[] { bob.Id }, Notified(inApproval));
            Assert.Empty(Notified(open));
        }

        [Fact]
        public void TicketCreated_ByMailTellsOnlyItsSender_OnTheWebTheAssigneeAndTheRequesterButNotTheCreator()
        {
            var (anna, bob, _) = _database.Chat;
            var admin = _database.Tickets.Admin;
            var mails = new Mails<TicketCreatedTemplateData>();

            using (var context = _database.Open())
            {
                // bob creates and requests the mailed ticket, with a helpdesk address among its
                // recipients. anna creates the web ticket, bob requests it and the admin is
                // assigned.
                Ticket byMail = new Ticket(context.Users.Find(bob.Id), context.Users.Find(bob.Id), "Mailed in", "d", "d", context.Categories.First(), context.Priorities.First(), new[] { "helpdesk@example.com" }, null),
                    onTheWeb = new Ticket(context.Users.Find(anna.Id), context.Users.Find(bob.Id), "Typed in", "d", context.Categories.First(), context.Priorities.First(), context.Users.Find(admin.Id));
                var added = new[] { byMail, onTheWeb }.Select(ticket =>
                {
                    var origin = new Origin(OriginType.User) { User = ticket.CreatorUser };
                    // The created event has no public constructor. It is attached to the ticket,
                    // and its id goes into the TicketAdded the generator receives.
                    var created = (TicketEvent)Activator.CreateInstance(typeof(TicketCreatedEvent), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { origin, ticket }, null);
                    ticket.Events.Add(created);
                    context.Tickets.Add(ticket);
                    return new TicketAdded(ticket, origin, created.Id);
                }).ToList();
                context.SaveChanges();

                _database.Run<TicketCreatedNotificationsGenerator, bool>(anna, g => { g.CreateNotifications(added[0]); return true; }, mails);
                // The mailed ticket sends one mail, to bob, under the type for a creator of a
                // ticket received by e-mail.
                Assert.Equal(new[] { (bob.Id, (NotificationType?)NotificationType.TicketCreatedViaEmail_Creator) }, mails.Sent);

                // The recorder is cleared so the second check sees only the web ticket's mails.
                mails.Sent.Clear();
                _database.Run<TicketCreatedNotificationsGenerator, bool>(anna, g => { g.CreateNotifications(added[1]); return true; }, mails);
                // The assignee is mailed first and then the requester, both without a type; anna,
                // the creator, gets nothing.
                Assert.Equal(new[] { (admin.Id, (NotificationType?)null), (bob.Id, null) }, mails.Sent);
            }
        }

        /// <summary>
        /// Every approver gets Order 1, 2, 3 in the order given, and each user is loaded from this
        /// context so the ticket refers to stored users.
        /// </summary>
        private Ticket AwaitingApproval(ApprovalPathTypeEnum pathType, TicketStatus status, params (User User, ApprovalResultType Result)[] approvers)
        {
            using (var context = _database.Open())
            {
                var requester = context.Users.Find(_database.Tickets.EndUser.Id);
                var ticket = new Ticket(requester, requester, "Approve the new laptop", "d", context.Categories.First(), context.Priorities.First())
                {
                    ApprovalPathType = pathType,
                    ApprovalDecisionResult = ApprovalResultType.Pending
                };
                // Status is set through reflection rather than a plain assignment, and the ticket
                // is saved with that status.
                typeof(Ticket).GetProperty(nameof(Ticket.Status)).SetValue(ticket, status);
                var order = 0;
                foreach (var (user, result) in approvers)
                    ticket.Approvers.Add(new TicketApprovalPathPosition { User = context.Users.Find(user.Id), Order = ++order, Result = result });
                context.Tickets.Add(ticket);
                context.SaveChanges();
                return ticket;
            }
        }

        /// <summary>
        /// Matches the ticket by DisplayId and returns only TicketAwaitsYourApproval recipients,
        /// sorted ascending.
        /// </summary>
        private int[] Notified(Ticket ticket)
        {
            using (var context = _database.Open())
                return context.Notifications.OfType<TicketNotification>().Where(n => n.TicketDisplayId == ticket.DisplayId && n.Type == NotificationType.TicketAwaitsYourApproval)
                    .Select(n => n.RecipientId).OrderBy(id => id).ToArray();
        }
    }
}
