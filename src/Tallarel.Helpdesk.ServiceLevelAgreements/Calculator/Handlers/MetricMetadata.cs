/*
 * Accumulates how long a metric's clock has run, records each running span as a window and
 * projects when the limit will be crossed. Handlers set the gate flags and then call StartRunning
 * or StopRunning, and the clock runs only while every gate allows it.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    public class MetricMetadata
    {
        private readonly TimeSpan _metricTimeLimit;
        private DateTime _startDateTime;
        private bool _isRunning;
        /// <summary>
        /// Running time summed over closed spans; an open span counts only once it is stopped or
        /// finished.
        /// </summary>
        private TimeSpan _actualLimit = TimeSpan.Zero;
        private DateTime? _transgressionDate;

        public MetricMetadata(Metric metric)
        {
            _metricTimeLimit = TimeSpan.FromMinutes(metric.Limit);
            FreeWorkDaysIsRunning = false;
            // Metrics that ignore working hours start with this gate open.
            WorkingHoursIsRunning = !metric.UseWorkingHours;
            MetricRunningWindows = new List<MetricRunningWindow>();
        }

        public TicketMetricStatus Status { get; set; }

        public bool TicketMetricIsRunning { get; set; }

        public DateTime? TransgressionDate
        {
            get { return _transgressionDate; }
            // Marks the value as UTC without shifting it; null passes through.
            internal set { _transgressionDate = value == null ? (DateTime?)null : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc); }
        }

        /// <summary>
        /// Negative while time remains: a limit of 60 min with 40 min used gives -20 min.
        /// </summary>
        public TimeSpan TransgressionTime => _actualLimit - _metricTimeLimit;

        internal bool FreeWorkDaysIsRunning { get; set; }

        internal TicketMetricEventOrigin LastTicketMetricEventOrigin { get; set; }

        internal bool MetricIsRunning { private get; set; }

        internal IList<MetricRunningWindow> MetricRunningWindows { get; set; }

        internal bool WorkingHoursIsRunning { get; set; }

        public void Finished(DateTime dateTime)
        {
            if (!_isRunning)
            {
                return;
            }
            _actualLimit += dateTime - _startDateTime;

            // Like StopRunning, but the window gets no finish time.
            MetricRunningWindows.Add(new MetricRunningWindow(_startDateTime, null, _actualLimit - _metricTimeLimit));

            _isRunning = false;
        }

        public void StartRunning(DateTime dateTime)
        {
            // A repeated start first closes the current span at this date, so no time is counted
            // twice.
            if (_isRunning)
            {
                StopRunning(dateTime);
            }
            if (!MetricIsRunning || !TicketMetricIsRunning || !WorkingHoursIsRunning || FreeWorkDaysIsRunning)
            {
                return;
            }
            _isRunning = true;
            _startDateTime = dateTime;
            // Example: a limit of 60 min, 40 min used and a start at 10:00 give 10:20. Once the
            // limit is used up, the earlier date is kept.
            if (_metricTimeLimit > _actualLimit)
            {
                TransgressionDate = _startDateTime + _metricTimeLimit - _actualLimit;
            }
        }

        public void StopRunning(DateTime dateTime)
        {
            if (_isRunning)
            {
                _actualLimit += dateTime - _startDateTime;

                MetricRunningWindows.Add(new MetricRunningWindow(_startDateTime, dateTime, _actualLimit - _metricTimeLimit));
            }
            _isRunning = false;
        }
    }

    /// <summary>
    /// Its Limit is the summed time minus the metric limit at close, so it turns positive once the
    /// limit is breached.
    /// </summary>
    internal class MetricRunningWindow
    {
        public MetricRunningWindow(DateTime startTime, DateTime? finishTime, TimeSpan limit)
        {
            StartTime = startTime;
            FinishTime = finishTime;
            Limit = limit;
        }

        public DateTime? FinishTime { get; private set; }

        public TimeSpan Limit { get; private set; }

        public DateTime StartTime { get; private set; }
    }
}
