/*
 * Builds the chain of handlers that replays a ticket's metric timeline in date order. Ticket
 * handlers come from the ticket's events according to the metric's resolve type. Their earliest
 * date becomes the start, and the end is a finished handler's date or else the given or current
 * time. Metric handlers then cover that span with working-hour boundaries and with free work days
 * loaded through the repository. Both lists are merged by date into a linked list, each node is
 * joined to the next by SetSuccessor, and the head is returned.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;
using Tallarel.Helpdesk.ServiceLevelAgreements.Extensions;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
    internal class ChainHandlerBuilder : IChainHandlerBuilder
    {
        private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        /// <summary>
        /// Set by each BuildChainHandler call before metric handlers are enumerated, and read by
        /// HasWorkDayDateBegan, so it holds the end of the latest build only.
        /// </summary>
        private DateTime _endDate;

        public ChainHandlerBuilder(IFreeWorkDaysRepository freeWorkDaysRepository, ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _freeWorkDaysRepository = freeWorkDaysRepository;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public ChainHandler BuildChainHandler(Ticket ticket, Metric metric, DateTime? now)
        {
            var ticketChainHandlers = GenerateTicketHandlers(ticket, metric.TimeResolveType)
                .ToList()
                .OrderBy(h => h.CreationDate);
            // The handlers are ordered by date, so the first ticket handler fixes the start; First
            // throws if the resolve type produced no ticket handler.
            var startDate = ticketChainHandlers.First().CreationDate;

            // Each resolve type yields at most one finished handler, so SingleOrDefault returns it
            // or null.
            var finished = ticketChainHandlers.OfType<TicketMetricFinishedChainHandler>().SingleOrDefault();

            // A finished metric ends at its finish time; otherwise it is measured up to now, or up
            // to the system clock when now is null.
            _endDate = finished?.CreationDate ?? now ?? SystemTime.UtcNow;

            // ToList enumerates the iterator here, after _endDate is set, so the working-hour
            // filter sees this build's end.
            var metricChainHandlers = GenerateMetricHandlers(metric, startDate, _endDate).ToList();
            // OrderBy is stable and Union yields ticket handlers first, so at equal timestamps a
            // ticket handler runs before a metric handler.
            var chainHandlers = new LinkedList<ChainHandler>(ticketChainHandlers.Union(metricChainHandlers)
                .OrderBy(h => h.CreationDate));

            // Links each node to the next; the last node keeps no successor, which ends the chain
            // of Handle calls.
            for (var currentNode = chainHandlers.First; currentNode.Next != null; currentNode = currentNode.Next)
            {
                currentNode.Value.SetSuccessor(currentNode.Next.Value);
            }

            return chainHandlers.First.Value;
        }

        /// <summary>
        /// The check sits outside the iterator, so a reversed range throws at call time instead of
        /// on first enumeration.
        /// </summary>
        internal IEnumerable<ChainHandler> GenerateMetricHandlers(Metric metricArg, DateTime startDateArg, DateTime endDateArg)
        {
            if (startDateArg > endDateArg)
            {
                throw new ArgumentException("Can not generate metric handlers given start date grater then end date");
            }

            return GenerateHandlersInternal(metricArg, startDateArg, endDateArg);
        }

        private IEnumerable<ChainHandler> GenerateHandlersInternal(
            Metric metric, DateTime startDate, DateTime endDate)
        {
            // The window starts at midnight of the day before the start, so a free day that began
            // the previous day is loaded too; a start at 09:30 on day D loads free days starting
            // on D-1 or later.
            var preStartDate = startDate.Date.AddDays(-1);
            // TruncateTime is translated into the database query; ToList loads the free days once,
            // for both the daily lookups and the free-day handlers below.
            var freeWorkDays = metric.UseFreeWorkDays
                ? _freeWorkDaysRepository
                .GetAll()
                .Where(fwd => DbFunctions.TruncateTime(fwd.StartDate) >= preStartDate
                              && fwd.StartDate <= endDate)
                .ToList()
                : Enumerable.Empty<FreeWorkDay>();

            yield return new MetricStartRunningChainHandler(startDate, _ticketMetricEventOriginFactory.CreateNullOrigin());

            var currentDay = startDate.Date;

            if (metric.UseWorkingHours)
            {
                var workingDays = metric.WeekWorkingHours.WeekDays;
                // Walks each calendar day from the start's midnight while that midnight is not
                // after the end, so the end's own day is included and the body runs at least once.
                do
                {
                    TimeSpan? currentIfExistFreeWorkDayEndTime = null;

                    if (metric.UseFreeWorkDays)
                    {
                        var freeWorkDay = GetCurrentFreeWorkDay(freeWorkDays, currentDay);

                        if (freeWorkDay != null)
                        {
                            // A free day exactly 24 hours long suppresses all working-hour
                            // handlers for this date; the date must advance before continue,
                            // because continue in a do-while jumps straight to the condition and
                            // would repeat the same day.
                            if (freeWorkDay.EndDate - freeWorkDay.StartDate == TimeSpan.FromHours(24))
                            {
                                currentDay = currentDay.AddDays(1);
                                continue;
                            }
                            // A shorter free day passes its end time of day into the day's
                            // working-hour expansion.
                            currentIfExistFreeWorkDayEndTime = freeWorkDay.EndDate.TimeOfDay;
                        }
                    }

                    // Each week working day is expanded against the current date, and each dated
                    // boundary it returns becomes a start or end handler.
                    foreach (var workingDay in workingDays)
                    {
                        var dayHours = workingDay.GetValidStartStopInWorkDayCollection(currentDay, currentIfExistFreeWorkDayEndTime).ToList();
                        foreach (var workingDayWithDate in dayHours)
                        {
                            // Boundaries after the end are dropped; this reads the _endDate field,
                            // not the endDate argument.
                            if (!HasWorkDayDateBegan(workingDayWithDate))
                                continue;

                            if (workingDayWithDate.WorkingDayHour.Type == WorkingDayType.Start)
                            {
                                var ticketMetricEventOrigin = new WeekWorkDayStartedOrigin(workingDay);

                                yield return new MetricWorkingHoursStartChainHandler(workingDayWithDate.Date, ticketMetricEventOrigin);
                            }

                            if (workingDayWithDate.WorkingDayHour.Type == WorkingDayType.End)
                            {
                                var ticketMetricEventOrigin = new WeekWorkDayFinishedOrigin(workingDay);
                                yield return new MetricWorkingHoursEndChainHandler(workingDayWithDate.Date, ticketMetricEventOrigin);
                            }
                        }
                    }

                    currentDay = currentDay.AddDays(1);
                }
                while (currentDay <= endDate);
            }

            if (!metric.UseFreeWorkDays)
            {
                yield break;
            }
            // Each loaded free day starts a free-day period, even one that began before the start
            // date; its end handler is emitted only if it ends by the end date, so a free day
            // still running at the end stays open.
            foreach (var freeWorkDay in freeWorkDays)
            {
                var ticketMetricEventOrigin = new FreeWorkDayStartedOrigin(freeWorkDay);

                yield return new MetricFreeWorkDayStartChainHandler(freeWorkDay.StartDate, ticketMetricEventOrigin);

                if (endDate >= freeWorkDay.EndDate)
                {
                    var freeWorkDayFinishedOrigin = new FreeWorkDayFinishedOrigin(freeWorkDay);
                    yield return new MetricFreeWorkDayEndChainHandler(freeWorkDay.EndDate, freeWorkDayFinishedOrigin);
                }
            }
        }

        /// <summary>
        /// Turns ticket events into start, stop, finish or cancel handlers according to the resolve
        /// type; any other type throws when enumerated.
        /// </summary>
        internal IEnumerable<ChainHandler> GenerateTicketHandlers(Ticket ticket, TimeResolveType metricType)
        {
            switch (metricType)
            {
                case TimeResolveType.FirstRespond:
                    {
                        // Single throws unless the ticket has exactly one Created event; the start
                        // handler uses the ticket's CreationDate, not the event's.
                        var ticketCreatedEvent = ticket.Events.Single(e => e.Type == TicketEventType.Created);
                        var origin = _ticketMetricEventOriginFactory.Create(ticketCreatedEvent);
                        yield return new TicketMetricStartRunningChainHandler(ticket.CreationDate, origin);

                        // Only the earliest public comment by an admin or agent counts as the
                        // response.
                        var ticketCommentAddedEvent = ticket.Events.OfType<TicketCommentAddedEvent>()
                            .Where(comment => comment.ByAdminOrAgent == true)
                            .Where(comment => comment.IsInternal == false)
                            .OrderBy(e => e.CreationDate)
                            .FirstOrDefault();

                        if (ticketCommentAddedEvent is not null)
                        {
                            var ticketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketCommentAddedEvent);
                            yield return new TicketMetricFinishedChainHandler(ticketCommentAddedEvent.CreationDate, ticketMetricEventOrigin);
                        }
                        else
                        {
                            // Solving the ticket with no qualifying comment cancels the metric
                            // instead of finishing it. The earliest solve is used if the ticket
                            // was solved more than once.
                            var ticketStatusChanged = ticket.Events.OfType<TicketStatusChangedEvent>()
                                .Where(e => e.NewStatus == TicketStatus.Solved)
                                .OrderBy(e => e.CreationDate)
                                .FirstOrDefault();

                            // With neither a qualifying comment nor a solve, the chain holds only
                            // the start handler, and the end date falls back to now.
                            if (ticketStatusChanged != null)
                            {
                                var ticketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketStatusChanged);
                                yield return new TicketMetricCanceledChainHandler(ticketStatusChanged.CreationDate, ticketMetricEventOrigin);
                            }
                        }
                    }
                    break;

                case TimeResolveType.SummaryOpenTime:
                    {
                        // Open time starts at creation and at each reopening, and stops at every
                        // suspend, wait, solve or close.
                        foreach (var createdEvent in ticket.Events.OfType<TicketCreatedEvent>())
                        {
                            var origin = _ticketMetricEventOriginFactory.Create(createdEvent);
                            yield return new TicketMetricStartRunningChainHandler(createdEvent.CreationDate, origin);
                        }

                        foreach (var statusChangedEvent in ticket.Events.OfType<TicketStatusChangedEvent>()
                            .Where(e => e.NewStatus == TicketStatus.Open))
                        {
                            var origin = _ticketMetricEventOriginFactory.Create(statusChangedEvent);
                            yield return new TicketMetricStartRunningChainHandler(statusChangedEvent.CreationDate, origin);
                        }

                        foreach (var statusChangedEvent in ticket.Events.OfType<TicketStatusChangedEvent>()
                            .Where(e => e.NewStatus == TicketStatus.Suspended ||
                                        e.NewStatus == TicketStatus.WaitingForResponse ||
                                        e.NewStatus == TicketStatus.Solved ||
                                        e.NewStatus == TicketStatus.Closed))
                        {
                            var origin = _ticketMetricEventOriginFactory.Create(statusChangedEvent);
                            yield return new TicketMetricStopRunningChainHandler(statusChangedEvent.CreationDate, origin);
                        }

                        // The latest solve also finishes the metric, at the same time as the stop
                        // handler emitted for that event above.
                        var endClosedEvent = ticket.Events.OfType<TicketStatusChangedEvent>()
                            .Where(e => e.NewStatus == TicketStatus.Solved)
                            .OrderByDescending(e => e.CreationDate)
                            .FirstOrDefault();

                        if (endClosedEvent != null)
                        {
                            var origin = _ticketMetricEventOriginFactory.Create(endClosedEvent);

                            yield return new TicketMetricFinishedChainHandler(endClosedEvent.CreationDate, origin);
                        }
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException(metricType.ToString(), metricType, null);
            }
        }

        /// <summary>
        /// Matches a free day covering this date's midnight, so a free day starting at noon is
        /// found only from the next date on; SingleOrDefault throws if two loaded free days cover
        /// the same midnight.
        /// </summary>
        private FreeWorkDay GetCurrentFreeWorkDay(IEnumerable<FreeWorkDay> freeWorkDays, DateTime currentDay)
        {
            return freeWorkDays.SingleOrDefault(fwd => fwd.StartDate <= currentDay.Date && fwd.EndDate > currentDay.Date);
        }

        private bool HasWorkDayDateBegan(WorkingDayWithDate workingDayWithDate)
        {
            return workingDayWithDate.Date <= _endDate;
        }
    }
}
