/*
 * Abstract base for the SLA report requests: a StartDate to EndDate window, an optional MetricId,
 * a report type and the assignee selection. Unlike the other report parameter classes, it holds
 * AssigneeIds as an array.
 */
using System;
namespace Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement
{
    public abstract class ServiceLevelAgreementReportParameters
    {
        public bool AllAssignees { get; set; }
        
        public int[] AssigneeIds { get; set; }
        
        public DateTime EndDate { get; set; }
        
        /// <summary>
        /// Nullable, so a request may leave the metric unset.
        /// </summary>
        public Guid? MetricId { get; set; }
        
        public string ReportType { get; set; }
        
        public DateTime StartDate { get; set; }
        
        public bool Unassigned { get; set; }
    }
}
