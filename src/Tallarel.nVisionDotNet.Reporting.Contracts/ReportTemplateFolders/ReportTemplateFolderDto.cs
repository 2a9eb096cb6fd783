using System;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;

public class ReportTemplateFolderDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required Guid SpaceId { get; init; }
    public required Guid? ParentId { get; init; }
    public required bool CanEdit { get; set; }
    public required bool CanMove { get; set; }
    public required bool CanDelete { get; set; }
}
