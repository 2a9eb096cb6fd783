/*
 * Carries the input for creating a report parameter set: the template it belongs to, a name, and
 * its parameter values, returning a Guid.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.AddReportParameterSet;

using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class AddReportParameterSetCommand : ICommand<Guid>
{
    public Guid TemplateId { get; init; }

    public required string Name { get; init; }

    public required ReportParameterDto[] Parameters { get; init; }
}
