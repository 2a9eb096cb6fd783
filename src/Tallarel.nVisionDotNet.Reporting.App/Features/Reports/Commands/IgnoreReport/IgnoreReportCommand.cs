/*
 * Asks for the errors of the report with this Id to be marked as ignored.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.IgnoreReport;

public record IgnoreReportCommand(Guid Id) : ICommand;
