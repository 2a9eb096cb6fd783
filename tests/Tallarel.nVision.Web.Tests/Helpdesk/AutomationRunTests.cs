/*
 * Tests of helpdesk automations at two levels. Some store automations in the shared fixture
 * database and run them through Run, either as the scheduled runner or as the handler of given
 * ticket updates. A ticket counts as acted on when the automation's one action has put its prefix
 * into the subject. Other tests work in memory: AutomationTargetsProvider filters an IQueryable of
 * tickets by an automation's conditions, a status executor is called directly, and action ordering
 * is checked. Each prefix must match exactly one stored automation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Description;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Category;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Priority;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Status;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Subject;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Handlers.Jobs;
using Tallarel.Helpdesk.Handlers.Tickets;
using Tallarel.Helpdesk.Logging;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// An automation picks its tickets by its conditions, runs its actions with the e-mail last,
    /// and is refused by a closed ticket.
    /// </summary>
    public class AutomationRunTests : IClassFixture<HelpdeskDatabase>
    {
        /// <summary>
        /// One fixture instance serves every test of the class, so users, tickets and automations
        /// saved by one test stay in the database for the others.
        /// </summary>
        private readonly HelpdeskDatabase _database;

        public AutomationRunTests(HelpdeskDatabase database) => _database = database;

        /// <summary>
        /// Ticket without requester, assignee, category or priority, for the in-memory filter tests
        /// where only the description is matched.
        /// </summary>
        private static Ticket Ticket(string description) => new Ticket(null, null, "subject", description, null, null);

        /// <summary>
        /// Recording bus handed to the runner or handler through Run's services; xUnit builds a new
        /// class instance per test, so each test gets a fresh one.
        /// </summary>
        private readonly ServiceLevelAgreementTests.RecordingBus _bus = new ServiceLevelAgreementTests.RecordingBus();

        /// <summary>An active automation that prefixes the subject of each ticket it acts on.</summary>
        private static Automation Prefixing(string prefix, AutomationTrigger trigger, Quantifier quantifier, params AutomationCondition[] conditions) => new Automation
        {
            Subject = prefix, IsActive = true, AutomationTrigger = trigger, Quantifier = quantifier, Conditions = conditions.ToList(),
            Actions = new List<AutomationAction> { new ExtendTicketSubjectAction(prefix) }
        };

        /// <summary>
        /// Runs the stored automations as the service does: Tallarel.Helpdesk.Handlers's scheduled runner over the database,
        /// or, given ticket updates, its handler of each update. Then switches the prefixing
        /// automation off and names the tickets it acted on.
        /// </summary>
        private Guid[] Run(string prefix, Ticket[] tickets, params TicketEvent[] updates)
        {
            // Services given to the fixture's Run for every run: a logger factory, the recording
            // bus, a faked absence service and the executor-wrapper type. The runner or handler
            // type is appended per call.
            var services = new object[] { new NLogLoggerFactory(), _bus, HandlerTests.Fake.Of<IOngoingAbsenceService>(), typeof(AutomationsRunner.AutomationExecutorWrapper) };
            // With no updates this is a scheduled run as the fixture's admin. With updates, the
            // scheduled run is skipped and each update is handled in turn, as the event's user,
            // wrapped in a TicketUpdated for the event's ticket.
            if (updates.Length == 0)
                _database.Run<AutomationsRunner, bool>(_database.Tickets.Admin, r => { r.Execute(); return true; }, services.Append(typeof(AutomationsRunner)).ToArray());
            foreach (var update in updates)
                _database.Run<RunAutomationOnTicketUpdated, bool>(update.User, h => { h.Handle(new TicketUpdated(update.Ticket, update)); return true; }, services.Append(typeof(RunAutomationOnTicketUpdated)).ToArray());
            using (var context = _database.Open())
            {
                // Single throws unless exactly one automation carries this prefix as its subject.
                // Deactivating it after the run keeps it from sitting active in the database the
                // later tests share.
                context.Automations.Single(a => a.Subject == prefix).IsActive = false;
                context.SaveChanges();
                var ids = tickets.Select(t => t.Id).ToArray();
                // Ticket ids come from the in-memory objects, which were saved before Run. A
                // ticket was acted on if its stored subject now contains the prefix.
                var acted = context.Tickets.Where(t => ids.Contains(t.Id) && t.Subject.Contains(prefix)).Select(t => t.Id).ToList();
                // Filters the caller's ids rather than returning the query's list, so the result
                // follows the order of the tickets argument and can be compared as an exact array.
                return ids.Where(acted.Contains).ToArray();
            }
        }

        /// <summary>
        /// The first automation needs both an assignee condition and a requester condition. The
        /// second reacts to an assignee change handed in as an update.
        /// </summary>
        [Fact]
        public void AssigneeAndRequesterConditions_ScheduledAndOnUpdate_ActOnTheirTickets()
        {
            var dave = new User { Id = 3011, UserName = "dave", Activated = true, Enabled = true };
            // Both tickets have the same user as requester and assignee-to-be. Only this one is
            // assigned, and the second reuses its category and priority objects.
            var assigned = new Ticket(dave, dave, "assigned", "d", new Category("Assignee"), new Priority(name: "Normal")) { Assignee = dave };
            var unassigned = new Ticket(dave, dave, "unassigned", "d", assigned.Category, assigned.Priority);
            using (var context = _database.Open())
            {
                context.Tickets.Add(assigned);
                context.Tickets.Add(unassigned);
                // All: both the assignee and the requester must be the user.
                context.Automations.Add(Prefixing("[assignee] ", AutomationTrigger.OnSchedule, Quantifier.All,
                    new AssigneeCondition(FullOperatorIs.Is, dave), new RequesterCondition(FullOperatorIs.Is, dave)));
                context.Automations.Add(Prefixing("[reassigned] ", AutomationTrigger.AfterUpdate, Quantifier.All,
                    new AssigneeChangedCondition(FullChangedWithSetOperator.ChangedTo, dave), new RequesterChangedCondition(FullChangedWithSetOperator.Is, dave)));
                context.SaveChanges();
            }

            // The assigned ticket passes both conditions; the unassigned one fails the assignee
            // condition, so All drops it.
            Assert.Equal(new[] { assigned.Id }, Run("[assignee] ", new[] { assigned, unassigned }));

            TicketEvent reassigned;
            using (var context = _database.Open())
            {
                var ticket = context.Tickets.Single(t => t.Id == unassigned.Id);
                // The assignee is changed on the loaded ticket before the change event is added,
                // and both are saved together.
                ticket.Assignee = ticket.Requester;
                // The event's origin is the requester as a user, and it becomes the update passed
                // to Run below.
                ticket.Events.Add(reassigned = new TicketAssigneeChangedEvent(new Origin(OriginType.User) { User = ticket.Requester }, ticket, null));
                context.SaveChanges();
            }

            // Only the handler runs here, for the one update. The assigned ticket gets no update,
            // so it stays out even though it also has the user as assignee.
            Assert.Equal(new[] { unassigned.Id }, Run("[reassigned] ", new[] { assigned, unassigned }, reassigned));
        }

        [Fact]
        public void GroupConditions_ScheduledRun_TestTheUsersGroups()
        {
            // The group and both users have fixed ids. Only the first user is in the group,
            // through AllGroups.
            var printers = new UserGroup { Id = 3021, Name = "Printers" };
            var erin = new User { Id = 3022, UserName = "erin", Activated = true, Enabled = true, AllGroups = new List<SimpleUserUserGroup> { new SimpleUserUserGroup { UserGroupId = printers.Id } } };
            var frank = new User { Id = 3023, UserName = "frank", Activated = true, Enabled = true };
            // Ticket requested by the outsider but assigned to the member.
            var forOutsider = new Ticket(frank, frank, "outsider", "d", new Category("Groups"), new Priority(name: "Groups")) { Assignee = erin };
            var forMember = new Ticket(erin, erin, "member", "d", forOutsider.Category, forOutsider.Priority) { Assignee = erin };
            using (var context = _database.Open())
            {
                context.UserGroups.Add(printers);
                context.Tickets.Add(forOutsider);
                context.Tickets.Add(forMember);
                context.Automations.Add(Prefixing("[groups] ", AutomationTrigger.OnSchedule, Quantifier.All,
                    new AssigneeGroupCondition(OperatorIsInGroup.IsInGroup, printers), new RequesterGroupCondition(OperatorIsInGroup.IsNotInGroup, printers)));
                context.SaveChanges();
            }

            Assert.Equal(new[] { forOutsider.Id }, Run("[groups] ", new[] { forOutsider, forMember }));
        }

        [Fact]
        public void CommentAddedConditions_OnUpdate_TellPublicFromInternalAndTheAuthorsRole()
        {
            // Two users who differ by helpdesk role: Agent and Admin.
            var gina = new User { Id = 3031, UserName = "gina", UserRoleHd = UserRoleHd.Agent, Activated = true, Enabled = true };
            var hank = new User { Id = 3032, UserName = "hank", UserRoleHd = UserRoleHd.Admin, Activated = true, Enabled = true };
            // Three tickets, one per case; each gets its own category object and a priority named
            // after its subject.
            var tickets = new[] { "public by agent", "internal by admin", "internal by agent" }
                .Select(subject => new Ticket(gina, gina, subject, "d", new Category("Comments"), new Priority(name: subject))).ToArray();
            // Pairs of author and isInternal. Index i ties comment i to ticket i.
            var comments = new[] { (gina, false), (hank, true), (gina, true) }
                .Select((c, i) => new TicketCommentAddedEvent(new Origin(OriginType.User) { User = c.Item1 }, tickets[i], "comment", isInternal: c.Item2)).ToArray();
            using (var context = _database.Open())
            {
                for (var i = 0; i < tickets.Length; i++)
                {
                    // Each comment is in its ticket's events before saving, and the same events
                    // are then passed to Run as updates.
                    tickets[i].Events.Add(comments[i]);
                    context.Tickets.Add(tickets[i]);
                }
                // Any: a ticket passes if either condition holds.
                context.Automations.Add(Prefixing("[comment] ", AutomationTrigger.AfterUpdate, Quantifier.Any,
                    new PublicCommentAddedCondition(AddedOperator.AddedBy, UserRoleHd.Agent), new InternalCommentAddedCondition(AddedOperator.AddedBy, UserRoleHd.Admin)));
                context.SaveChanges();
            }

            // Public by agent passes the first condition and internal by admin the second.
            // Internal by agent fails both: it is not public, and its author is not an admin.
            Assert.Equal(new[] { tickets[0].Id, tickets[1].Id }, Run("[comment] ", tickets, comments));
        }

        [Fact]
        public void LastUpdatedCondition_ScheduledRun_PicksTicketsUntouchedForLonger()
        {
            var ivy = new User { Id = 3041, UserName = "ivy", Activated = true, Enabled = true };
            // Last update three days back, against a two-day condition. The fresh ticket keeps the
            // last-update date its constructor sets and is expected not to match.
            var stale = new Ticket(ivy, ivy, "stale", "d", new Category("Stale"), new Priority(name: "Stale")) { LastUpdateDate = DateTime.UtcNow.AddDays(-3) };
            var fresh = new Ticket(ivy, ivy, "fresh", "d", stale.Category, stale.Priority);
            using (var context = _database.Open())
            {
                context.Tickets.Add(stale);
                context.Tickets.Add(fresh);
                // Days with 2: the ticket must have been untouched for more than two days.
                context.Automations.Add(Prefixing("[stale] ", AutomationTrigger.OnSchedule, Quantifier.All, new LastUpdatedCondition(ScheduleTimeOperator.Days, 2)));
                context.SaveChanges();
            }

            Assert.Equal(new[] { stale.Id }, Run("[stale] ", new[] { stale, fresh }));
        }

        [Fact]
        public void Targets_MatchDescriptionConditions_AllOfThemOrAnyOfThem()
        {
            var printer = Ticket("The PRINTER on floor 2 is out of toner");
            var mail = Ticket("Mail does not arrive");
            // AsQueryable lets the provider run its filters in memory instead of against the
            // database.
            var tickets = new[] { printer, mail }.AsQueryable();
            var provider = new AutomationTargetsProvider(new[] { new FromDescriptionConditionFilterBuilder() });
            var automation = new Automation
            {
                Quantifier = Quantifier.All,
                Conditions = new List<AutomationCondition>
                {
                    new DescriptionCondition(ContainsOperator.ContainsAny, "printer, scanner"),
                    new DescriptionCondition(ContainsOperator.ContainsAll, "toner,floor"),
                }
            };

            // The printer ticket holds "printer", "toner" and "floor", so it passes both
            // conditions. The mail ticket holds none of them.
            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(automation, tickets).ToArray());

            // No ticket holds both the printer phrases and "mail", so under All nothing is left.
            automation.Conditions.Add(new DescriptionCondition(ContainsOperator.ContainsAny, "mail"));
            Assert.Empty(provider.GetFilteredTargets(automation, tickets));

            // Under Any, the printer ticket passes through its phrases and the mail ticket through
            // "mail" matching "Mail".
            automation.Quantifier = Quantifier.Any;
            Assert.Equal(new[] { printer, mail }, provider.GetFilteredTargets(automation, tickets).ToArray());

            // A ticket holding one of the phrases does not pass "contains none of them".
            automation.Conditions = new List<AutomationCondition> { new DescriptionCondition(ContainsOperator.NotContainsAny, "printer, scanner") };
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(automation, tickets).ToArray());
        }

        [Fact]
        public void StoredStatusCondition_LoadedAsProxy_PicksTicketsByStatus()
        {
            using (var context = _database.Open())
            {
                // Saved in one context and read back in a fresh one, so the condition is
                // materialized from the database.
                context.Automations.Add(new Automation
                {
                    Subject = "status", Quantifier = Quantifier.All, AutomationTrigger = AutomationTrigger.AfterCreation,
                    Conditions = new List<AutomationCondition> { new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.New) }
                });
                context.SaveChanges();
            }
            using (var context = _database.Open())
            {
                // The fixture's printer ticket is expected to still have status New.
                var automation = context.Automations.Single(a => a.Subject == "status");
                var ticket = context.Tickets.Single(t => t.Id == _database.Tickets.Printer.Id);
                // The description builder is included alongside the status builder; only the
                // status builder applies to this condition.
                var provider = new AutomationTargetsProvider(new IFilterBuilder[] { new FromDescriptionConditionFilterBuilder(), new FromStatusChangedConditionFilterBuilder() });
                // The reloaded condition is of a type derived from StatusChangedCondition, so the
                // status builder has to recognize it by more than its exact type.
                Assert.NotEqual(typeof(StatusChangedCondition), automation.Conditions.Single().GetType());

                Assert.Equal(new[] { ticket }, provider.GetFilteredTargets(automation, new[] { ticket }.AsQueryable()).ToArray());

                // Changed in memory only. No SaveChanges follows, so the stored status of the
                // shared ticket stays as it was.
                ticket.Status = TicketStatus.Open;
                Assert.Empty(provider.GetFilteredTargets(automation, new[] { ticket }.AsQueryable()));
            }
        }

        [Fact]
        public void Targets_MatchSubjectCategoryAndPriorityConditions()
        {
            var hardware = new Category("Hardware");
            // Priorities differ only by Order: 1 for the printer ticket, 3 for the mail ticket.
            var urgent = new Priority { Order = 1 };
            var printer = new Ticket(null, null, "PRINTER jam", "d", hardware, urgent);
            var mail = new Ticket(null, null, "Mail", "d", new Category("Other", isDefault: true), new Priority { Order = 3 });
            var tickets = new[] { printer, mail }.AsQueryable();
            var provider = new AutomationTargetsProvider(new IFilterBuilder[] { new FromSubjectConditionFilterBuilder(), new FromCategoryConditionFilterBuilder(), new FromPriorityConditionFilterBuilder() });
            // Wraps one condition in an automation with the All quantifier.
            Automation Rule(AutomationCondition condition) => new Automation { Quantifier = Quantifier.All, Conditions = new List<AutomationCondition> { condition } };

            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(Rule(new SubjectCondition(ContainsOperator.ContainsAny, "printer, scanner")), tickets).ToArray());
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new SubjectCondition(ContainsOperator.NotContainsAny, "printer, scanner")), tickets).ToArray());
            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(Rule(new CategoryCondition(DefaultOperatorIs.Is, hardware)), tickets).ToArray());
            // IsDefault takes no category; the mail ticket is in the category created with
            // isDefault true.
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new CategoryCondition(DefaultOperatorIs.IsDefault, null)), tickets).ToArray());
            // IsLowerThan Order 2 picks the ticket with Order 3, not 1. A larger Order counts as a
            // lower priority.
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new PriorityCondition(ComparisionOperator.IsLowerThan, new Priority { Order = 2 })), tickets).ToArray());
        }

        [Fact]
        public void ClosedTicket_RefusesAChange_AndAnUnchangedStatusIsNoRun()
        {
            // The executor is built with null as its first argument; only the converter is given.
            var executor = new SetTicketStatusExecutor<Ticket>(null, new ToTicketConverter());
            var ticket = Ticket("d");
            ticket.Status = TicketStatus.Open;

            // Setting the status the ticket already has returns null, which is treated as no run.
            Assert.Null(executor.Execute(new SetTicketStatusAction(TicketStatus.Open), ticket));

            ticket.Status = TicketStatus.Closed;
            // ThrowsAny also accepts exceptions derived from ACannotExecuteActionException.
            Assert.ThrowsAny<ACannotExecuteActionException>(() => executor.Execute(new SetTicketStatusAction(TicketStatus.Solved), ticket));
        }

        [Fact]
        public void Actions_RunInStoredOrder_WithEmailNotificationsLast_AndDeletedOnesSkipped()
        {
            var email = new SendTicketEmailNotificationAction();
            var status = new SetTicketStatusAction(TicketStatus.Solved);
            var subject = new ExtendTicketSubjectAction("[VIP] ");
            var deleted = new ExtendTicketSubjectAction("[old] ");
            // Marked deleted while still in the list, so ordering has to drop it.
            deleted.Deleted = true;
            var automation = new Automation { Actions = new List<AutomationAction> { email, status, deleted, subject } };

            // Stored order is email, status, deleted, subject. The result drops the deleted
            // action, keeps status before subject, and moves the e-mail to the end.
            Assert.Equal(new AutomationAction[] { status, subject, email }, new AutomationActionOrder().OrderActions(automation).ToArray());
        }
    }
}
