/*
 * Carries a report schedule ID as an async command; its fixed partitioning attribute names one
 * partition key and disallows overriding it.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.AsyncCommands.SyncReportScheduleOccurrence;

[FixedPartitioningStrategy("SyncReportScheduleOccurrenceAsyncCommand", allowOverride: false)]
public sealed class SyncReportScheduleOccurrenceAsyncCommand : IAsyncCommand
{
    public required Guid ReportScheduleId { get; init; }
}
