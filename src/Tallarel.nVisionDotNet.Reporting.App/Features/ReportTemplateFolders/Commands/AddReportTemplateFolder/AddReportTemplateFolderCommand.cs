/*
 * Carries the space, name and optional parent id for a new report template folder; the command
 * answers with a Guid.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.AddReportTemplateFolder;

public class AddReportTemplateFolderCommand : ICommand<Guid>
{
    public Guid SpaceId { get; init; }

    public required string Name { get; init; }

    public Guid? ParentId { get; init; }
}
