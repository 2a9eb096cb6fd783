/*
 * Carries a request to produce a report on demand from a template in a given file format; handling
 * it returns the new report's Guid.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.GenerateReport;

public class GenerateReportCommand : ICommand<Guid>
{
    public required Guid TemplateId { get; init; }

    public required ReportFileFormat FileFormat { get; init; }

    public required ReportParameterDto[] Parameters { get; init; }
}
