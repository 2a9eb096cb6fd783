using System;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Configuration
{
    /// <summary>
    /// Limits for validating metrics and the length of a work day. The time limits use the same
    /// minute unit as Metric.Limit.
    /// </summary>
    public interface IServiceLevelAgreementConfig
    {
        /// <summary>
        /// Gets the maximum length of the metric description.
        /// </summary>
        /// <value>
        /// The maximum length of the metric description.
        /// </value>
        int MaxMetricDescriptionLength { get; }

        /// <summary>
        /// Gets the maximum length of the metric.
        /// </summary>
        /// <value>
        /// The maximum length of the metric.
        /// </value>
        int MaxMetricNameLength { get; }

        /// <summary>
        /// Gets the maximum metric time.
        /// </summary>
        /// <value>
        /// The maximum metric time.
        /// </value>
        int MaxMetricTimeLimit { get; }

        /// <summary>
        /// Gets the maximum length of the work day.
        /// </summary>
        /// <value>
        /// The maximum length of the work day.
        /// </value>
        TimeSpan MaxWorkDayTimeSpan { get; }

        /// <summary>
        /// Gets the minimum metric time.
        /// </summary>
        /// <value>
        /// The minimum metric time.
        /// </value>
        int MinMetricTimeLimit { get; }
    }
}
