using System;
using Tallarel.nVisionDotNet.Domain.Reports;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports.Query;

public class ReportsFiltering
{
    public Guid? TemplateId { get; init; }
    public Guid? ScheduleId { get; init; }
    public ReportTrigger? Trigger { get; init; }
    public DateTime? CreatedDateFrom { get; init; }
    public DateTime? CreatedDateTo { get; init; }
    public DateTime? ScheduleTimeFrom { get; init; }
    public DateTime? ScheduleTimeTo { get; init; }
    public DateTime? CompletedDateFrom { get; init; }
    public DateTime? CompletedDateTo { get; init; }
    public ReportStatus[]? Status { get; init; }
    public ReportDeliveryStatus[]? DeliveryStatus { get; init; }
    public int? CreatedBy { get; init; }
    public bool? NeedsAttention { get; init; }
}
