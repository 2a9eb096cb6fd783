/*
 * Checks Helpdesk domain-event handlers, each built from lightweight fakes and given one or two
 * events. Fake.Of creates Castle DynamicProxy interface proxies that answer named methods with the
 * given lambdas and return defaults otherwise. A RecordingBus captures raised events, and an
 * InMemoryDbSet backs the absence context. The constructor pins SystemTime to Now and Dispose
 * resets it, so decisions relative to the current time, such as ending a running absence, are
 * repeatable. Each test then checks recorded updates, events, processor calls or saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Handlers.Absences;
using Tallarel.Helpdesk.Handlers.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Xunit;
using TicketAssignment = Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk domain-event handlers (Tallarel.Helpdesk.Handlers) on their rules: absences of a degraded user, SLA
    /// recomputation and main overrun events, and automatic ticket assignment.
    /// </summary>
    public class HandlerTests : IDisposable
    {
        private static readonly DateTime Now = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);

        public HandlerTests() => SystemTime.SetNowDateTime(Now, true);

        public void Dispose() => SystemTime.ResetNowToUtcDate();

        [Fact]
        public void DegradedToEndUser_EndsTheRunningAbsenceNow_AndDeletesOnlyTheUsersFutureOnes()
        {
            var anna = new User { Id = 1 };
            var bob = new User { Id = 2 };
            var context = new AbsenceContext();
            // Running spans Now, future and past lie on either side, and bobsFuture swaps the two
            // users, so it is bob's and must survive.
            var running = new Absence(Now.AddDays(-1), Now.AddDays(1), "red", anna, bob);
            var future = new Absence(Now.AddDays(2), Now.AddDays(3), "red", anna, bob);
            var past = new Absence(Now.AddDays(-5), Now.AddDays(-4), "red", anna, bob);
            var bobsFuture = new Absence(Now.AddDays(2), Now.AddDays(3), "red", bob, anna);
            foreach (var absence in new[] { running, future, past, bobsFuture }) context.Absences.Add(absence);
            var bus = new ServiceLevelAgreementTests.RecordingBus();
            var saves = 0;
            // Counts SaveChanges calls; the lambda's return value is the boxed count.
            var unitOfWork = Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(("SaveChanges", i => saves++));
            var handler = new DeleteAbsenceOnUserDegradated(
                new AbsenceRepository(context, bus, new HelpDesk.Domain.OriginContext { Origin = new Origin(OriginType.User) }), unitOfWork);

            // Admin to Agent is not a step down to end user, so all four absences stay.
            handler.Handle(new UserRoleChanged(anna.Id, UserRoleHd.Admin, UserRoleHd.Agent));
            Assert.Equal(4, context.Absences.Count());

            // Agent to EndUser triggers the cleanup: running is cut to Now, and only anna's future
            // absence is deleted.
            handler.Handle(new UserRoleChanged(anna.Id, UserRoleHd.Agent, UserRoleHd.EndUser));

            Assert.Equal(new[] { running, past, bobsFuture }, context.Absences.ToArray());
            Assert.Equal(Now, running.EndDate);
            // Exactly one AbsenceRemoved event for the one deleted absence, and one save for the
            // whole change.
            Assert.Single(bus.Events.OfType<AbsenceRemoved>());
            Assert.Equal(1, saves);
        }

        [Fact]
        public void TicketUpdate_RecomputesTheMetricsOncePerChangeThatMovesADeadline()
        {
            var ticket = new Ticket(null, null, "s", "d", null, null);
            var other = new Ticket(null, null, "s", "d", null, null);
            var origin = new Origin(OriginType.User);
            var category = new TicketCategoryChangedEvent(origin, ticket, null);
            var requester = new TicketRequesterChangedEvent(origin, ticket, null);
            var subject = new TicketSubjectChangedEvent(origin, ticket, "old");
            var otherTickets = new TicketCategoryChangedEvent(origin, other, null);
            // Three events belong to ticket (category, requester, subject) and one to other.
            TicketEvent[] events = { category, requester, subject, otherTickets };
            var processor = new RecordingProcessor();
            // The origin factory fake copies each event's Id into its origin, so the processor
            // records which event caused each recompute.
            var handler = new CheckSLAMetricOnTicketUpdated(processor,
                Fake.Of<ITicketEventRepository>(("GetAll", i => events.AsQueryable())), Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(),
                Fake.Of<ITicketMetricEventOriginFactory>(("Create", i => new EventOrigin { Id = ((TicketEvent)i.Arguments[0]).Id })));

            handler.Handle(new TicketUpdated(ticket, category, requester, subject, otherTickets));

            // Only the category and requester changes cause a recompute, in that order; the
            // subject change and the other ticket's event do not.
            Assert.Equal(new[] { category.Id, requester.Id }, processor.Processed.Select(p => p.OriginId).ToArray());
            Assert.All(processor.Processed, p => Assert.Same(ticket, p.Ticket));
        }

        [Fact]
        public void NewMetricEvents_MarkOneMainOverrunPerTimeResolveType_TheRunningEarliestDeadline()
        {
            var ticket = new Ticket(null, null, "s", "d", null, null);
            var firstRespondLate = Metric(TimeResolveType.FirstRespond);
            var firstRespondSoon = Metric(TimeResolveType.FirstRespond);
            var firstRespondCanceled = Metric(TimeResolveType.FirstRespond);
            var openTime = Metric(TimeResolveType.SummaryOpenTime);
            // Starts flagged as main overrun with a deadline at Now + 3 hours, so the handler must
            // clear the flag when an earlier deadline runs.
            var lateEvent = Event(ticket, firstRespondLate, TicketMetricEventType.TicketMetricEntered, Now.AddHours(3));
            lateEvent.IsTicketMainOverRunEvent = true;
            // At Now + 1 hour, the earliest running FirstRespond deadline.
            var soonEvent = Event(ticket, firstRespondSoon, TicketMetricEventType.TicketMetricEntered, Now.AddHours(1));
            Event(ticket, firstRespondCanceled, TicketMetricEventType.TicketMetricEntered, Now);
            // The canceled metric's entered event has the earliest deadline (Now), but this cancel
            // event at Now + 1 minute takes the metric out of the running.
            var canceled = Event(ticket, firstRespondCanceled, TicketMetricEventType.TicketMetricCanceled, Now, Now.AddMinutes(1));
            // The only SummaryOpenTime metric, so it is its type's main overrun whatever its
            // deadline.
            var openTimeEvent = Event(ticket, openTime, TicketMetricEventType.TicketMetricEntered, Now.AddDays(2));
            var handler = new SetMainOverRunEventOnNewMetricEventHandler(
                Fake.Of<IMetricConditionsChecker>(("AreAllConditionFulfilled", i => true)),
                Fake.Of<ITicketRepositoryWithDeleted>(("GetWithDeleted", i => ticket)), Fake.Of<Tallarel.Core.Domain.IUnitOfWork>());

            handler.Handle(new NewTicketMetricEventsEvent(ticket));

            // Exactly one main event per TimeResolveType, listed in the ticket's event order.
            Assert.Equal(new[] { soonEvent, openTimeEvent }, ticket.MetricEvents.Where(e => e.IsTicketMainOverRunEvent).ToArray());
            Assert.False(canceled.IsTicketMainOverRunEvent);
        }

        [Fact]
        public void Assignment_PicksTheLeastBusyEnabledAgentWhoMaySeeTheTicket_OrRecordsAFailure()
        {
            var anna = Agent(1);
            var bob = Agent(2);
            // Hidden uses Specified visibility, and disabled is an agent switched off below.
            var hidden = Agent(3, TicketVisibilityMode.Specified);
            var disabled = Agent(4);
            disabled.Enabled = false;
            var ticket = new Ticket(null, null, "new", "d", null, null);
            var tickets = new List<Ticket> { ticket };
            // Anna holds an Open and a New ticket; bob holds one Open and two Closed tickets. The
            // new ticket itself has no assignee.
            tickets.AddRange(Assigned(anna, TicketStatus.Open, TicketStatus.New));
            tickets.AddRange(Assigned(bob, TicketStatus.Open, TicketStatus.Closed, TicketStatus.Closed));
            var rules = new List<TicketAssignment>();
            // One enabled rule per agent, all with QuantifierTicketAssignment.All.
            rules.AddRange(new[] { anna, bob, hidden, disabled }.Select(u => new TicketAssignment(u, true, QuantifierTicketAssignment.All, null)));
            var updates = new List<TicketUpdater>();
            var bus = new ServiceLevelAgreementTests.RecordingBus();
            // The access check answers false for every agent, so anna and bob can only qualify
            // through their All visibility mode.
            var handler = new RunTicketAssignmentOnAutomationOnCreateFinished(Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(),
                Fake.Of<ITicketAssignmentRepository>(("Get", i => rules.AsQueryable())),
                Fake.Of<IUserService>(("GetUsers", i => new[] { anna, bob, hidden, disabled }.AsQueryable())),
                Fake.Of<ITicketRepository>(
                    ("TryGet", i => { i.SetArgumentValue(1, ticket); return true; }),
                    ("GetAll", i => tickets.AsQueryable()),
                    ("Update", i => { updates.Add((TicketUpdater)i.Arguments[0]); return null; })),
                new TicketAssignmentContextProvider(new HelpDesk.Domain.OriginContext()),
                Fake.Of<Tallarel.Helpdesk.Tickets.Assignee.IAssigneeService>(),
                Fake.Of<Tallarel.Helpdesk.CustomFiltering.Filters.IFilterService>(),
                bus,
                Fake.Of<HelpDesk.Domain.Interface.Users.ILocalUserRepository>(),
                Fake.Of<Tallarel.Helpdesk.Application.Tickets.ITicketAccessValidateService>(("HasAgentAccessToTicket", i => false)));

            handler.Handle(new Tallarel.Helpdesk.Automations.DomainEvents.AutomationOnCreateFinished(ticket.Id, null));

            // Bob wins with one open ticket against anna's two, so closed tickets do not count as
            // load.
            Assert.Same(bob, updates.Single().Assignee.NewValue);
            Assert.Equal(bob.Id, bus.Events.OfType<TicketAssignementSuccessful>().Single().AssigneeId);

            // With no rules no agent qualifies, so no new update is made and one failure event is
            // raised.
            rules.Clear();
            handler.Handle(new Tallarel.Helpdesk.Automations.DomainEvents.AutomationOnCreateFinished(ticket.Id, null));

            Assert.Single(updates);
            Assert.Single(bus.Events.OfType<TicketAssignementFailed>());
        }

        [Fact]
        public void UserMerged_HandsTheMergedAccountsRequestsAndAssignmentsOn_AndLeavesAnUnassignedTicketUnassigned()
        {
            var merged = Agent(1);
            var remaining = Agent(2);
            // Both tickets are requested by merged, but only assigned has merged as assignee.
            var unassigned = new Ticket(null, merged, "s", "d", null, null);
            var assigned = new Ticket(null, merged, "s", "d", null, null, merged);
            var updates = new List<TicketUpdater>();
            var handler = new Tallarel.Helpdesk.Handlers.TicketAssignment.ProcessTicketsOnUserMerged(
                Fake.Of<ITicketRepository>(
                    ("GetAll", i => new[] { unassigned, assigned }.AsQueryable()),
                    ("Update", i => { updates.Add((TicketUpdater)i.Arguments[0]); return null; })),
                Fake.Of<IUserService>(("Get", i => remaining)),
                Fake.Of<IWatcherService>(),
                Fake.Of<IWatchedTicketsService>(("GetWatchedTickets", i => new Ticket[0].AsQueryable())),
                Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(),
                new HelpDesk.Domain.OriginContext());

            handler.Handle(new UserAccountMerged(remaining.Id, merged.Id, null));

            // Both tickets get a requester update, but only the ticket with an assignee gets an
            // assignee update, so the unassigned one is not given one.
            Assert.Equal(new[] { unassigned.Id, assigned.Id }, updates.Where(u => u.Requester.NeedsUpdate).Select(u => u.Id));
            Assert.Equal(assigned.Id, updates.Single(u => u.Assignee.NeedsUpdate).Id);
        }

        /// <summary>
        /// A metric of the given type with the value 60, an empty week and no conditions.
        /// </summary>
        private static Metric Metric(TimeResolveType type) =>
            new Metric(60, type, false, false, new Week(new WeekDayWorkHours[0]), new List<MetricCondition>());

        /// <summary>
        /// Adds the event to ticket.MetricEvents, the collection the handler reads through the
        /// GetWithDeleted fake; created defaults to Now.
        /// </summary>
        private static TicketMetricEvent Event(Ticket ticket, Metric metric, TicketMetricEventType type, DateTime overRun, DateTime? created = null)
        {
            var metricEvent = new TicketMetricEvent(type, ticket, metric, TimeSpan.Zero, overRun, true, null, created ?? Now);
            ticket.MetricEvents.Add(metricEvent);
            return metricEvent;
        }

        /// <summary>
        /// An enabled, activated agent; the visibility mode defaults to All.
        /// </summary>
        private static User Agent(int id, TicketVisibilityMode mode = TicketVisibilityMode.All) => new User
        {
            Id = id, UserRoleHd = UserRoleHd.Agent, Enabled = true, Activated = true,
            TicketVisibilitySettings = new UserTicketVisibilitySettings { Mode = mode }
        };

        /// <summary>
        /// One ticket per given status, each assigned to the user.
        /// </summary>
        private static IEnumerable<Ticket> Assigned(User assignee, params TicketStatus[] statuses) =>
            statuses.Select(s => new Ticket(null, null, "s", "d", null, null, assignee) { Status = s });

        /// <summary>
        /// A concrete origin type, so the factory fake can return instances that carry an event's
        /// Id.
        /// </summary>
        private class EventOrigin : TicketMetricEventOrigin
        {
        }

        /// <summary>
        /// Backed by InMemoryDbSet, so the test can inspect Absences after the handler ran.
        /// </summary>
        private class AbsenceContext : IAbsenceContext
        {
            public System.Data.Entity.IDbSet<Absence> Absences { get; } = new InMemoryDbSet<Absence>();
            public System.Data.Entity.IDbSet<OngoingAbsence> OngoingAbsences { get; } = new InMemoryDbSet<OngoingAbsence>();
        }

        /// <summary>
        /// Records the ticket and the current origin's Id on each whole-ticket Process call, so the
        /// handler must set CurrentTicketMetricEventOrigin first. The per-metric overload throws,
        /// so any call to it fails the test.
        /// </summary>
        private class RecordingProcessor : IServiceLevelAgreementMetricProcessor
        {
            public List<(Ticket Ticket, Guid OriginId)> Processed { get; } = new List<(Ticket, Guid)>();

            public TicketMetricEventOrigin CurrentTicketMetricEventOrigin { get; set; }

            public void Process(Ticket ticket) => Processed.Add((ticket, CurrentTicketMetricEventOrigin.Id));

            public void Process(Ticket ticket, Metric metric) => throw new NotSupportedException();
        }

        /// <summary>
        /// An interface whose named methods answer as given and whose others return defaults.
        /// </summary>
        internal static class Fake
        {
            /// <summary>
            /// One generator for all fakes, so proxy types can be reused.
            /// </summary>
            private static readonly ProxyGenerator Generator = new ProxyGenerator();

            public static T Of<T>(params (string Method, Func<IInvocation, object> Answer)[] answers) where T : class =>
                Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answers));

            private class Answers : IInterceptor
            {
                private readonly (string Method, Func<IInvocation, object> Answer)[] _answers;

                public Answers((string, Func<IInvocation, object>)[] answers) => _answers = answers;

                public void Intercept(IInvocation invocation)
                {
                    // The first answer whose name matches is used, so every overload of a method
                    // shares one answer; with no match the default tuple gives a null Answer.
                    var answer = _answers.FirstOrDefault(a => a.Method == invocation.Method.Name).Answer;
                    var type = invocation.Method.ReturnType;
                    // Unanswered value-typed methods return their default (for example 0 for int
                    // or false for bool), and void or reference-typed methods return null.
                    invocation.ReturnValue = answer != null ? answer(invocation)
                        : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                }
            }
        }
    }
}
