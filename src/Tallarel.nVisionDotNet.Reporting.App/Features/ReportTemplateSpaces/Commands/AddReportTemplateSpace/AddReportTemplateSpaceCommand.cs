/*
 * Input for creating a report template space. Name, description, visibility and user group ids
 * must all be set when the command is built, and the handler returns the new space's Guid id.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.AddReportTemplateSpace;

public class AddReportTemplateSpaceCommand : ICommand<Guid>
{
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ReportTemplateSpaceVisibility Visibility { get; init; }
    public required IReadOnlyCollection<int> UserGroupIds { get; init; }
}
