using System;
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public class ReportTemplateDto : AuditDto, IReportTemplateDto
{
    public required Guid Id { get; init; }
    public required string Url { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required bool SoftDeleted { get; init; }
    public required int VersionNumber { get; init; }
    public required IReadOnlyCollection<ReportParameterDefinition> Parameters { get; init; }
    public required bool IsPredefined { get; init; }
    public required PredefinedSpaceType? PredefinedSpaceType { get; init; }
    public required ReportTemplateFolderDto Folder { get; init; }
    public required ReportTemplateSpaceSimpleDto Space { get; init; }
    public bool CanEdit { get; set; }
    public bool CanMove { get; set; }
    public bool CanDelete { get; set; }
    public bool CanAddToFavorite { get; set; }
    public bool IsFavorite { get; set; }
}
