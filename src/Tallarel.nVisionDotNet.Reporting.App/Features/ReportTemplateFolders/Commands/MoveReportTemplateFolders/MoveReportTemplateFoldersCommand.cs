/*
 * Carries a request to move several report template folders into a new space under a new parent.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.MoveReportTemplateFolders;

public class MoveReportTemplateFoldersCommand : ICommand
{
    /// <summary>
    /// Required yet nullable, so callers must set it explicitly, even to null.
    /// </summary>
    public required Guid? NewParentId { get; init; }
    public Guid NewSpaceId { get; init; }
    public required IReadOnlyCollection<Guid> ReportTemplateFolderIds { get; init; } = [];
}
