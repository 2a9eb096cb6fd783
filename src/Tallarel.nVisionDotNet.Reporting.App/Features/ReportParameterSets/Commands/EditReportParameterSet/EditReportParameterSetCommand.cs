/*
 * Carries the updated name, description and parameter values for an existing report parameter set
 * as a command with init-only properties.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.EditReportParameterSet;

public class EditReportParameterSetCommand : ICommand
{
    public Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ReportParameterDto[] Parameters { get; init; }
}
