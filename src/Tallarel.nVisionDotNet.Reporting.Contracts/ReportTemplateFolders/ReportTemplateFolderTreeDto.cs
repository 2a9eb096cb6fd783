using System;
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;

public class ReportTemplateFolderTreeDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required IReadOnlyCollection<ReportTemplateFolderTreeDto> Folders { get; init; }
    public required IReadOnlyCollection<ReportTemplateTreeDto> ReportTemplates { get; init; }
    public required bool CanEdit { get; set; }
    public required bool CanMove { get; set; }
    public required bool CanDelete { get; set; }
}
