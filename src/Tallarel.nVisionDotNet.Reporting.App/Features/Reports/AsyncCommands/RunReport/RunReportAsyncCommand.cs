/*
 * Message asking for one report, identified only by its ID, to be run asynchronously, with
 * messages routed by a fixed partitioning strategy.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.RunReport;

[FixedPartitioningStrategy("RunReportAsyncCommand", false)]
public class RunReportAsyncCommand : IAsyncCommand
{
    public required Guid ReportId { get; init; }
}
