/*
 * Holds the over-run report rows in a list created at construction and filled by the builders.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport
{
    public class MetricOverRunResult : IReportResult
    {
        #region Constructor

        public MetricOverRunResult()
        {
            Items = new List<MetricOverRunItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get-only and set in the constructor, so callers add to this list rather than replacing
        /// it.
        /// </summary>
        public List<MetricOverRunItem> Items { get; }

        #endregion
    }
}
