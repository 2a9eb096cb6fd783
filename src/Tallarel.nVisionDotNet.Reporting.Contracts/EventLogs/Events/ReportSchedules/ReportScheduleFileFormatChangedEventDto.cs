/*
 * Event payload recording a schedule's file format before and after a change, using the domain
 * ReportFileFormat enum; both values are required.
 */
using Tallarel.nVisionDotNet.Domain.Reports;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleFileFormatChangedEventDto : IDomainEventDto
{
    public required ReportFileFormat OldFileFormat { get; init; }
    public required ReportFileFormat NewFileFormat { get; init; }
}
