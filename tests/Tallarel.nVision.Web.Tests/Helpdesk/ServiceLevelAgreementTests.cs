/*
 * Tests the SLA metric calculator and the free work days store. Metrics here use a Monday to
 * Friday week of 08:00 to 16:00 with no conditions. The UTC offset is set to zero, so those hours
 * are the UTC hours. Ticket histories are built by helpers that pin SystemTime's now to a moment
 * and then add an event. The overrun-date tests instead pass the moment and the remaining time
 * straight to the calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.nVision.Web.Exceptions;
using Xunit;
using HelpdeskEventBus = Tallarel.HelpDesk.Domain.IEventBus;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The deadline of an SLA metric counts only working hours, and the free work days calendar
    /// refuses overlapping days.
    /// </summary>
    public class ServiceLevelAgreementTests : IDisposable
    {
        public ServiceLevelAgreementTests() => SystemTime.UtcOffSet = TimeSpan.Zero;

        /// <summary>
        /// xUnit disposes the instance after each test, and this returns now to the real clock
        /// after the helpers pinned it.
        /// </summary>
        public void Dispose() => SystemTime.ResetNowToUtcDate();

        /// <summary>
        /// Only the date handler factory and the metric events service are supplied, the latter
        /// over an empty event store.
        /// </summary>
        private static TicketMetricCalculator Calculator() =>
            new TicketMetricCalculator(null, null, new DateHandlerFactory(null),
                new TicketMetricEventsService(new NoEvents()));

        private static Metric Metric(int limitMinutes, bool useWorkingHours, TimeResolveType type = TimeResolveType.FirstRespond) =>
            new Metric(limitMinutes, type, false, useWorkingHours,
                new Week(new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday }
                    .Select(d => new WeekDayWorkHours(d, TimeSpan.FromHours(8), TimeSpan.FromHours(16)))),
                new List<MetricCondition>());

        [Fact]
        public void OverRunDate_CountsOnlyWorkingHours_AcrossTheWeekend()
        {
            var fridayAfternoon = new DateTime(2026, 12, 11, 15, 30, 0, DateTimeKind.Utc);

            // The time argument is negative while time is left, so -60 means 60 minutes to go.
            // From Friday 15:30 the day yields 30 minutes until 16:00. The weekend is skipped, and
            // the other 30 minutes start Monday at 08:00, giving Monday 08:30.
            var deadline = Calculator().CalculateTicketMetricOverRunDate(null, Metric(60, true), TimeSpan.FromMinutes(-60), fridayAfternoon);

            // DateTime equality compares ticks only, so the unspecified Kind of the expected value
            // does not matter.
            Assert.Equal(new DateTime(2026, 12, 14, 8, 30, 0), deadline);
        }

        [Fact]
        public void OverRunDate_WithoutWorkingHours_IsTheRemainingTimeAhead_AndAnOverrunMetricIsDueNow()
        {
            var sunday = new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc);

            // Without working hours, the deadline is plainly 45 minutes ahead, even on a Sunday.
            // With +5 minutes the metric is already past its limit, so it is due at once.
            Assert.Equal(sunday.AddMinutes(45), Calculator().CalculateTicketMetricOverRunDate(null, Metric(60, false), TimeSpan.FromMinutes(-45), sunday));
            Assert.Equal(sunday, Calculator().CalculateTicketMetricOverRunDate(null, Metric(60, false), TimeSpan.FromMinutes(5), sunday));
        }

        [Fact]
        public void FreeWorkDays_RefuseAnOverlappingDay_AndAnnounceEachAddedOne()
        {
            // The in-memory context lets the test count what was stored, and the recording bus
            // what was announced.
            var context = new FreeWorkDaysContext();
            var bus = new RecordingBus();
            var repository = new FreeWorkDaysRepository(context, bus);
            var christmas = new FreeWorkDay(new DateTime(2026, 12, 25), "Christmas");

            repository.Add(christmas);
            repository.Add(new FreeWorkDay(new DateTime(2026, 12, 26), "Boxing Day"));

            // A second day on the same date is refused; the counts below show that the refused add
            // neither stored nor announced anything.
            Assert.Throws<ArgumentException<FreeWorkDay>>(() => repository.Add(new FreeWorkDay(new DateTime(2026, 12, 25), "Again")));
            Assert.Equal(2, context.FreeWorkDays.Count());
            Assert.Equal(2, bus.Events.OfType<FreeWorkDayAdded>().Count());
        }

        [Fact]
        public void FirstResponse_CountsWorkingHoursUntilAnAgentsPublicComment_NotTheRequestersOne()
        {
            // The timeline is: created Friday 15:00, the end user's public comment Monday 08:45,
            // an agent's internal comment Monday 09:00, and an agent's public comment Monday
            // 09:30.
            var ticket = CreatedAt(new DateTime(2026, 12, 11, 15, 0, 0, DateTimeKind.Utc));
            CommentAt(ticket, new DateTime(2026, 12, 14, 8, 45, 0, DateTimeKind.Utc), UserRoleHd.EndUser, false);
            CommentAt(ticket, new DateTime(2026, 12, 14, 9, 0, 0, DateTimeKind.Utc), UserRoleHd.Agent, true);
            CommentAt(ticket, new DateTime(2026, 12, 14, 9, 30, 0, DateTimeKind.Utc), UserRoleHd.Agent, false);
            var calculator = new TicketMetricCalculator(
                new ChainHandlerBuilder(null, new TicketMetricEventOriginFactory(null, null)), null, null, null);

            // Working time up to the agent's public comment is 60 minutes on Friday plus 90 on
            // Monday, 150 in all. Less the 60-minute limit, that leaves 90. Counting the
            // requester's comment would give 45, and counting the internal one would give 60.
            var metadata = calculator.CalculateActualTicketMetricMetaData(ticket, Metric(60, true), new DateTime(2026, 12, 15, 12, 0, 0, DateTimeKind.Utc));

            Assert.Equal(TicketMetricStatus.Closed, metadata.Status);
            Assert.Equal(TimeSpan.FromMinutes(90), metadata.TransgressionTime);
        }

        [Fact]
        public void ATicketSolvedTwice_CancelsItsFirstResponseAtTheFirstSolve_AndItsOpenTimeEndsAtTheLast()
        {
            // On Monday the ticket is open from 09:00 to 10:00, then solved, reopened at 11:00 and
            // solved again at 12:00.
            var ticket = CreatedAt(new DateTime(2026, 12, 14, 9, 0, 0, DateTimeKind.Utc));
            StatusAt(ticket, new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc), TicketStatus.Solved);
            StatusAt(ticket, new DateTime(2026, 12, 14, 11, 0, 0, DateTimeKind.Utc), TicketStatus.Open);
            StatusAt(ticket, new DateTime(2026, 12, 14, 12, 0, 0, DateTimeKind.Utc), TicketStatus.Solved);
            var calculator = new TicketMetricCalculator(
                new ChainHandlerBuilder(null, new TicketMetricEventOriginFactory(null, null)), null, null, null);
            var now = new DateTime(2026, 12, 15, 12, 0, 0, DateTimeKind.Utc);

            // No comment was ever added, and the first-response metric is reported Canceled.
            Assert.Equal(TicketMetricStatus.Canceled, calculator.CalculateActualTicketMetricMetaData(ticket, Metric(60, false), now).Status);
            var openTime = calculator.CalculateActualTicketMetricMetaData(ticket, Metric(60, false, TimeResolveType.SummaryOpenTime), now);
            // Open time is 60 minutes before the first solve plus 60 after the reopening, 120 in
            // all. Less the 60-minute limit, that leaves 60; ending at the first solve would have
            // given 0.
            Assert.Equal(TimeSpan.FromMinutes(60), openTime.TransgressionTime);
        }

        private static void StatusAt(Ticket ticket, DateTime date, TicketStatus status)
        {
            SystemTime.SetNowDateTime(date, true);
            // The old status is read before the change, because the event records it.
            var oldStatus = ticket.Status;
            ticket.Status = status;
            ticket.Events.Add(new TicketStatusChangedEvent(new Origin(OriginType.User), ticket, oldStatus));
        }

        private static Ticket CreatedAt(DateTime date)
        {
            SystemTime.SetNowDateTime(date, true);
            var ticket = new Ticket(null, null, "s", "d", null, null);
            ticket.Events.Add(new TicketCreatedEvent(new Origin(OriginType.User), ticket));
            return ticket;
        }

        private static void CommentAt(Ticket ticket, DateTime date, UserRoleHd role, bool isInternal)
        {
            SystemTime.SetNowDateTime(date, true);
            var origin = new Origin(OriginType.User) { User = new User { UserRoleHd = role } };
            ticket.Events.Add(new TicketCommentAddedEvent(origin, ticket, "c", isInternal: isInternal));
        }

        /// <summary>
        /// Reads see no stored metric events, and any attempt to store one fails the test with
        /// NotSupportedException.
        /// </summary>
        private class NoEvents : ITicketMetricEventRepository
        {
            public void Add(TicketMetricEvent newEntity) => throw new System.NotSupportedException();
            public void AddRange(TicketMetricEvent[] events) => throw new System.NotSupportedException();
            public IQueryable<TicketMetricEvent> GetAll() => Enumerable.Empty<TicketMetricEvent>().AsQueryable();
        }

        private class FreeWorkDaysContext : IFreeWorkDaysContext
        {
            public System.Data.Entity.IDbSet<FreeWorkDay> FreeWorkDays { get; } = new InMemoryDbSet<FreeWorkDay>();
        }

        /// <summary>
        /// Keeps every triggered event so tests can count them; registrations are ignored.
        /// </summary>
        internal class RecordingBus : HelpdeskEventBus
        {
            public List<object> Events { get; } = new List<object>();

            public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents)
                where TDomainEvent : class, Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent
                => Events.AddRange(domainEvents);

            public void Register<TDomainEvent>(Tallarel.Core.Domain.DomainScopeEvent<TDomainEvent> a) where TDomainEvent : IDomainEvent
            {
            }
        }
    }
}
