/*
 * Runs ticket automations against a PostgreSQL helpdesk database and reads back the tickets they
 * changed. Add stores a test's two tickets and its rules, and then either Update stores a user's
 * change and hands its event to the ticket-updated handler, or RunScheduled runs the
 * AutomationsRunner as the admin. Every rule from Rule prepends Hit to the subject, and Subjects
 * reads the subjects back. Each test uses its own word in subjects and subject conditions, so its
 * rules leave the other tests' tickets in the shared database alone. The last test runs the
 * executor with a fake repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.CastleWindsor;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Handlers.Jobs;
using Tallarel.Helpdesk.Handlers.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;
using static Tallarel.nVision.Web.Tests.Helpdesk.HandlerTests;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The conditions of update and scheduled automations, each group through the runner that
    /// applies it (the ticket-updated handler on a ticket's change events, the AutomationsRunner
    /// over the tickets in PostgreSQL): the tickets an automation acted on get its subject prefix.
    /// </summary>
    [Collection("service")]
    public class AutomationChangeConditionTests : IClassFixture<HelpdeskDatabase>
    {
        /// <summary>
        /// Each time an automation acts, it adds one more copy, so a ticket that two automations
        /// acted on starts with two copies.
        /// </summary>
        private const string Hit = "[hit] ";
        private readonly HelpdeskDatabase _database;
        private readonly StartedService _service;

        public AutomationChangeConditionTests(HelpdeskDatabase database, StartedService service)
        {
            _database = database;
            _service = service;
        }

        /// <summary>
        /// The normal priority has Order 3. Raising it to Order 1 counts as higher and makes all
        /// four conditions hold, but lowering it to Order 9 does not.
        /// </summary>
        [Fact]
        public void ChangedConditions_AnUpdateAutomationActsOnTheTicketWhosePriorityRose()
        {
            var category = new Category("chg");
            var normal = new Priority(null, "chg-3") { Order = 3 };
            var (raised, lowered) = Add(t => new Ticket(null, null, "chg raised", "d", category, normal), t => new Ticket(null, null, "chg lowered", "d", category, normal),
                t => Rule(AutomationTrigger.AfterUpdate, new SubjectChangedCondition(SimpleChangedWithContainsOperator.ContainsAll, "chg"),
                    new PriorityChangedCondition(FullChangedWithDefaultAndComparisionOperator.ChangedToHigherThan, normal),
                    new CategoryChangedCondition(FullChangedWithDefaultOperator.Is, category),
                    new TicketSourceChangedCondition(TicketFromMailSourceOperator.IsNot, null)));

            Update(raised, 1, (c, t, origin) => Prioritized(t, origin, new Priority(null, "chg-1") { Order = 1 }));
            Update(lowered, 1, (c, t, origin) => Prioritized(t, origin, new Priority(null, "chg-9") { Order = 9 }));

            Assert.Equal(new[] { Hit + "chg raised", "chg lowered" }, Subjects(raised, lowered));
        }

        [Fact]
        public void UserRoles_AnUpdateAutomationActsOnlyOnAnEndUsersChangeToHerOwnTicket()
        {
            // The first ticket is requested by user 2 and the second by user 1.
            var (hers, others) = Add(t => new Ticket(null, t.Users.Find(2), "role hers", "d", new Category("role"), new Priority(null, "role")),
                t => new Ticket(null, t.Users.Find(1), "role others", "d", new Category("role"), new Priority(null, "role")),
                t => Rule(AutomationTrigger.AfterUpdate, new SubjectChangedCondition(SimpleChangedWithContainsOperator.ContainsAll, "role"),
                    new UserRoleOnUpdateCondition(OperatorIs.Is, UserRoleHd.EndUser),
                    new UserTicketRoleCondition(OperatorIsTicketRole.IsTicketRole, UserTicketRole.Requester)));

            // Neither of these two updates meets every condition: user 2 changes a ticket she does
            // not request, and user 1's change to hers is not taken as an end user's.
            Update(others, 2, (c, t, origin) => Status(t, origin, TicketStatus.Open));
            Update(hers, 1, (c, t, origin) => Status(t, origin, TicketStatus.Open));
            Assert.Equal(new[] { "role hers", "role others" }, Subjects(hers, others));

            // Only user 2 changing her own ticket meets both the role condition and the requester
            // condition, so the prefix appears now.
            Update(hers, 2, (c, t, origin) => Status(t, origin, TicketStatus.Solved));
            Assert.Equal(Hit + "role hers", Subjects(hers).Single());
        }

        [Fact]
        public void ApprovalPath_TheScheduledRunnerActsOnTheTicketAwaitingTheApproversDecision()
        {
            // The ticket is in approval with one approver, user 3, whose own result is given, so
            // the two tickets differ only in whether that approver has still to decide.
            Ticket AwaitingAnna(RdbmsDataContext context, string subject, ApprovalResultType annasResult)
            {
                var ticket = new Ticket(null, null, subject, "d", new Category("approval"), new Priority(null, "approval"))
                {
                    Status = TicketStatus.InApproval, ApprovalDecisionResult = ApprovalResultType.Pending, ApprovalPathType = ApprovalPathTypeEnum.All
                };
                ticket.Approvers.Add(new TicketApprovalPathPosition { User = context.Users.Find(3), Result = annasResult });
                return ticket;
            }

            // Only the ticket whose approver result is still Pending needs a decision from user 3,
            // so the scheduled run prefixes that ticket alone.
            var (waiting, decided) = Add(t => AwaitingAnna(t, "approval waiting", ApprovalResultType.Pending), t => AwaitingAnna(t, "approval decided", ApprovalResultType.Accepted),
                t => Rule(AutomationTrigger.OnSchedule, new SubjectCondition(ContainsOperator.ContainsAny, "approval"),
                    new ApprovalPathCondition(ApprovalPathOperator.NeedsApproverDecisionFrom, t.Users.Find(3))));

            RunScheduled();

            Assert.Equal(new[] { Hit + "approval waiting", "approval decided" }, Subjects(waiting, decided));
        }

        [Fact]
        public void RelatedDevice_TheScheduledRunnerActsOnTheDepartmentsDevice_AndAnUpdateOnTheChangeToADevice()
        {
            // Device 701 belongs to the department, while device 702 has none. Device 702 is
            // stored with the second ticket in Add and can therefore be found again later.
            var department = new Department(701, "device-room");
            var elsewhere = new Device(702, "device-702", null, false, null);
            var (room, other) = Add(t => new Ticket(null, null, "device room", "d", new Category("device"), new Priority(null, "device")) { RelatedDevice = new Device(701, "device-701", department, false, null) },
                t => new Ticket(null, null, "device other", "d", new Category("device"), new Priority(null, "device")) { RelatedDevice = elsewhere },
                t => Rule(AutomationTrigger.OnSchedule, new SubjectCondition(ContainsOperator.ContainsAny, "device"),
                    new RelatedDeviceDepartmentCondition(FullOperatorIs.Is, department), new RelatedDeviceCondition(FullOperatorIs.IsSet, null)),
                t => Rule(AutomationTrigger.AfterUpdate, new SubjectChangedCondition(SimpleChangedWithContainsOperator.ContainsAll, "device"),
                    new RelatedDeviceChangedCondition(FullChangedWithSetOperator.ChangedTo, elsewhere)));

            // The scheduled rule requires a device from the department, so only the room ticket
            // gets the prefix.
            RunScheduled();
            Assert.Equal(new[] { Hit + "device room", "device other" }, Subjects(room, other));

            // Moving the room ticket to device 702 matches the changed-to rule, and its subject
            // still contains "device", so it gets a second prefix. Moving the other ticket to no
            // device matches nothing.
            Update(room, 1, (c, t, origin) => Moved(t, origin, c.Devices.Find(702)));
            Update(other, 1, (c, t, origin) => Moved(t, origin, null));
            Assert.Equal(new[] { Hit + Hit + "device room", "device other" }, Subjects(room, other));
        }

        [Fact]
        public void SeededApprovalAutomation_LoadedByEntityFrameworkOrBuiltPlain_SetsAnApprovalTicketToNew()
        {
            // The fake repository records every TicketUpdater it receives and answers with a
            // status change event, so the test can count the tickets that were updated without a
            // store.
            var updates = new List<TicketUpdater>();
            var ticketRepository = Fake.Of<ITicketRepository>(("Update", i =>
            {
                updates.Add((TicketUpdater)i.Arguments[0]);
                return new TicketEvent[] { new TicketStatusChangedEvent(new Origin(OriginType.Automation), new Ticket(), TicketStatus.InApproval) };
            }));
            // Both tickets are in approval, but only the first has a pending approval result; the
            // second has none set, which the approval-path condition must reject.
            var matching = new Ticket(null) { Status = TicketStatus.InApproval, ApprovalDecisionResult = ApprovalResultType.Pending };
            var noPath = new Ticket(null) { Status = TicketStatus.InApproval };
            var plain = new Automation
            {
                Quantifier = Quantifier.All,
                Conditions = new List<AutomationCondition> { new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.InApproval), new ApprovalPathChangedCondition(ApprovalPathOperator.IsSet, null) },
                Actions = new List<AutomationAction> { new SetTicketStatusAction(TicketStatus.New) }
            };

            // The filter builders for the targets provider are resolved from this container inside
            // an open scope; the context reads the automations seeded in the service's database.
            using (var container = new WindsorContainer().Install(new AutomationDomainInstaller()))
            using (container.BeginScope())
            using (var context = new RdbmsDataContext(new NpgsqlConnection(_service.ConnectionString)))
            {
                // Takes the earliest-created after-creation automation that has an approval-path
                // condition.
                var seeded = context.Automations.Where(a => a.AutomationTrigger == AutomationTrigger.AfterCreation && a.Conditions.Any(c => c is ApprovalPathChangedCondition))
                    .OrderBy(a => a.CreationDate).First();
                // Of the executor's collaborators only the ticket repository is given, the fake
                // that records updates.
                var executor = new AutomationExecutor(new AllActionExecutors(ticketRepository, null, null, null, null, null, null, null),
                    new AutomationTargetsProvider(container.ResolveAll<IFilterBuilder>()), new AutomationActionOrder());
                // The loaded action's runtime type is not exactly SetTicketStatusAction, so the
                // seeded automation and the plain one apply actions of different types.
                Assert.NotEqual(typeof(SetTicketStatusAction), seeded.Actions.Single().GetType());

                // Four runs take place, each automation on each ticket.
                foreach (var automation in new[] { seeded, plain })
                foreach (var ticket in new[] { matching, noPath })
                    executor.ApplyForTicket<AutomationActionRun>(ticket, automation, null, null, null);
            }

            // Only the matching ticket is updated, once by each automation, and each update sets
            // New.
            Assert.Equal(new[] { matching.Id, matching.Id }, updates.Select(u => u.Id));
            Assert.All(updates, u => Assert.Equal(TicketStatus.New, u.Status.NewValue));
        }

        /// <summary>
        /// The old status is read before it is overwritten, because the event carries it as the
        /// value the ticket changed from.
        /// </summary>
        private static TicketEvent Status(Ticket ticket, Origin origin, TicketStatus status)
        {
            var old = ticket.Status;
            ticket.Status = status;
            return new TicketStatusChangedEvent(origin, ticket, old);
        }

        private static TicketEvent Prioritized(Ticket ticket, Origin origin, Priority priority)
        {
            var old = ticket.Priority;
            ticket.Priority = priority;
            return new TicketPriorityChangedEvent(origin, ticket, old);
        }

        /// <summary>
        /// The event gets both the new device and the old one, which can be null, as it is in the
        /// second move.
        /// </summary>
        private static TicketEvent Moved(Ticket ticket, Origin origin, Device device)
        {
            var old = ticket.RelatedDevice;
            ticket.RelatedDevice = device;
            return new TicketRelatedDeviceChangedEvent(origin, ticket, device, old);
        }

        /// <summary>
        /// All conditions must hold, and the single action prepends Hit; the trigger name serves as
        /// the automation's subject.
        /// </summary>
        private static Automation Rule(AutomationTrigger trigger, params AutomationCondition[] conditions) => new Automation
        {
            Subject = trigger.ToString(), IsActive = true, Quantifier = Quantifier.All, AutomationTrigger = trigger,
            Conditions = conditions.ToList(), Actions = new List<AutomationAction> { new ExtendTicketSubjectAction(Hit) }
        };

        /// <summary>Stores two tickets and the automations, made in one context; the tickets' ids.</summary>
        private (Guid, Guid) Add(Func<RdbmsDataContext, Ticket> first, Func<RdbmsDataContext, Ticket> second, params Func<RdbmsDataContext, Automation>[] rules)
        {
            // Tickets are built before the rules in the same context, so a rule can refer to users
            // or entities that the ticket factories also use; one SaveChanges stores them all.
            using (var context = _database.Open())
            {
                var tickets = new[] { first(context), second(context) };
                foreach (var ticket in tickets)
                    context.Tickets.Add(ticket);
                foreach (var rule in rules)
                    context.Automations.Add(rule(context));
                context.SaveChanges();
                return (tickets[0].Id, tickets[1].Id);
            }
        }

        /// <summary>
        /// The user changes the ticket (the change giving its event), which is stored; then the
        /// update automations run on that change as the ticket-updated handler runs them.
        /// </summary>
        private void Update(Guid ticketId, int userId, Func<RdbmsDataContext, Ticket, Origin, TicketEvent> change)
        {
            // The event is added to the ticket and saved before the handler runs, so the handler
            // sees the change in the database. The TicketUpdated object is built from the same
            // ticket and event.
            TicketUpdated updated;
            User user;
            using (var context = _database.Open())
            {
                var ticket = context.Tickets.Find(ticketId);
                user = context.Users.Find(userId);
                var ticketEvent = change(context, ticket, new Origin(OriginType.User) { User = user });
                ticket.Events.Add(ticketEvent);
                context.SaveChanges();
                updated = new TicketUpdated(ticket, ticketEvent);
            }

            // The handler runs as the user who made the change, with a fake event bus and absence
            // service, and with loggers that turn a logged error into a test failure. The true
            // result only satisfies Run's result type.
            _database.Run<RunAutomationOnTicketUpdated, bool>(user, h => { h.Handle(updated); return true; },
                typeof(RunAutomationOnTicketUpdated), Fake.Of<IEventBus>(), Fake.Of<IOngoingAbsenceService>(), Logs());
        }

        /// <summary>The scheduled automations run, as the service's job runs them.</summary>
        private void RunScheduled() => _database.Run<AutomationsRunner, bool>(_database.Tickets.Admin, r => { r.Execute(); return true; },
            typeof(AutomationsRunner), typeof(AutomationsRunner.AutomationExecutorWrapper), Fake.Of<IEventBus>(), Fake.Of<IOngoingAbsenceService>(), Logs());

        /// <summary>Loggers that fail the test on an error the runners catch and log.</summary>
        private static ILoggerFactory Logs() => Fake.Of<ILoggerFactory>(("Get", i => Fake.Of<ILogger>(("Error", e => throw e.Arguments.OfType<Exception>().FirstOrDefault() ?? new Exception(string.Join(" ", e.Arguments))))));

        /// <summary>
        /// Each call opens a fresh context, so the subjects come from the database after the
        /// runners have written them and not from an earlier context.
        /// </summary>
        private string[] Subjects(params Guid[] ticketIds)
        {
            using (var context = _database.Open())
                return ticketIds.Select(id => context.Tickets.Find(id).Subject).ToArray();
        }
    }
}
