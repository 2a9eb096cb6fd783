/*
 * Computes metric state and over-run figures for a ticket. Actual metadata comes from running the
 * built handler chain over a fresh MetricMetadata. The over-run date is found by walking date
 * handlers until the remaining time is used up.
 */
using System;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
    internal class TicketMetricCalculator : ITicketMetricCalculator
    {
        private readonly IChainHandlerBuilder _chainHandlerBuilder;
        private readonly IDateHandlerFactory _dateHandlerFactory;
        private readonly ITicketMetricEventService _ticketMetricEventService;
        private readonly ITicketMetricTimeService _ticketMetricTimeService;

        public TicketMetricCalculator(
            IChainHandlerBuilder chainHandlerBuilder,
            ITicketMetricTimeService ticketMetricTimeService,
            IDateHandlerFactory dateHandlerFactory,
            ITicketMetricEventService ticketMetricEventService)
        {
            _chainHandlerBuilder = chainHandlerBuilder;
            _ticketMetricTimeService = ticketMetricTimeService;
            _dateHandlerFactory = dateHandlerFactory;
            _ticketMetricEventService = ticketMetricEventService;
        }

        public MetricMetadata CalculateActualTicketMetricMetaData(Ticket ticket, Metric metric, DateTime? now = null)
        {
            // Pins now once, so the chain's end and Finished use the same instant.
            now = now ?? SystemTime.UtcNow;
            var metricMetadata = new MetricMetadata(metric);

            var chainHandler = _chainHandlerBuilder.BuildChainHandler(ticket, metric, now);

            chainHandler.Handle(metricMetadata);

            metricMetadata.Finished(now.Value);

            return metricMetadata;
        }

        public DateTime CalculateTicketMetricOverRunDate(Ticket ticket, Metric metric, TimeSpan overRunTime, DateTime date)
        {
            var ticketOverRunEvent = _ticketMetricEventService.GetOverRunEvent(ticket, metric);

            // A stored over-run date takes precedence over any calculation.
            if (ticketOverRunEvent?.OverRunDate != null)
                return ticketOverRunEvent.OverRunDate.Value;

            var time = overRunTime;
            // A positive over-run time returns the date unchanged; past this point time is zero or
            // negative, the budget still left.
            if (time > TimeSpan.Zero)
            {
                return date;
            }

            if (metric.UseFreeWorkDays == false && metric.UseWorkingHours == false)
            {
                // Without working hours or free days the budget is plain elapsed time: -2h gives
                // date plus two hours.
                return date.Add(time.Negate());
            }

            var dateHandler = _dateHandlerFactory.BuildDateHandlers(metric, date).First;
            do
            {
                var start = dateHandler.Value.ChainHandlerStart;
                // Handlers ending before the date are skipped; one with no end counts as open up
                // to DateTime.MaxValue, and a span that started earlier is counted from the date.
                if (dateHandler.Value.ChainHandlerEnd >= date || dateHandler.Value.ChainHandlerEnd == null)
                {
                    if (dateHandler.Value.ChainHandlerStart < date)
                    {
                        start = date;
                    }

                    if (dateHandler.Value.IsMetricRuning)
                    {
                        var minutes = (dateHandler.Value.ChainHandlerEnd ?? DateTime.MaxValue) - start;

                        // Running spans fill the budget: -3h after 10:00–12:00 leaves -1h, then
                        // 13:00–17:00 makes +3h and returns 13:00 + 4h - 3h = 14:00.
                        time += minutes;

                        if (time == TimeSpan.Zero)
                        {
                            return start.Add(minutes);
                        }

                        if (time > TimeSpan.Zero)
                        {
                            return start.Add(minutes - time);
                        }
                    }
                }

                if (dateHandler.Next != null)
                {
                    dateHandler = dateHandler.Next;
                }
                else
                {
                    // When the handlers run out, a new list is built from midnight two days after
                    // the last handler's start date.
                    dateHandler = _dateHandlerFactory.BuildDateHandlers(metric, dateHandler.Value.ChainHandlerStart.Date.AddDays(2)).First;
                }
            }
            while (dateHandler != null);

            throw new ArgumentOutOfRangeException("Can not calculate return value");
        }

        public TimeSpan CalculateTicketMetricOverRunTime(Ticket ticket, Metric metric, DateTime overRunDate)
        {
            // Requires an over-run date before the current time; the result comes from the time
            // service using the ticket and metric.
            Require.IsFalse<ArgumentException>(overRunDate >= SystemTime.UtcNow,
                () => new ArgumentException($"Over run date cannot be over now: {SystemTime.UtcNow}, over run date: {overRunDate}"));

            var timeOverRun = _ticketMetricTimeService.CalculateTicketMetricOveRunTime(ticket, metric);

            return timeOverRun;
        }
    }
}
