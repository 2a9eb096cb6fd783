/*
 * Input for editing an existing space. Id and UserGroupIds are not marked required and may be left
 * unset. The validator rejects an empty Id.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.EditReportTemplateSpace;

public class EditReportTemplateSpaceCommand : ICommand
{
    public Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ReportTemplateSpaceVisibility Visibility { get; init; }
    public IReadOnlyCollection<int> UserGroupIds { get; init; }
}
