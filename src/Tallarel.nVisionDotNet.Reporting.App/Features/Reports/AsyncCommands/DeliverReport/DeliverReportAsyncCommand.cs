/*
 * Async command naming one report whose generated file is to be emailed.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.DeliverReport;

[FixedPartitioningStrategy("DeliverReportAsyncCommand", false)]
public class DeliverReportAsyncCommand : IAsyncCommand
{
    /// <summary>
    /// The handler logs and skips an id that matches no report.
    /// </summary>
    public required Guid ReportId { get; init; }
}
