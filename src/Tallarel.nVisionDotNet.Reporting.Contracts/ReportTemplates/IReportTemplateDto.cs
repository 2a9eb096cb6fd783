using System;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public interface IReportTemplateDto
{
    Guid Id { get; }
    string Url { get; }
    string Name { get; }
    string Description { get; }
    bool IsPredefined { get; }
    PredefinedSpaceType? PredefinedSpaceType { get; }
    bool SoftDeleted { get; }
    ReportTemplateFolderDto Folder { get; }
    ReportTemplateSpaceSimpleDto Space { get; }
    bool CanEdit { get; set; }
    bool CanMove { get; set; }
    bool CanDelete { get; set; }
    bool CanAddToFavorite { get; set; }
    bool IsFavorite { get; set; }
    DateTime CreatedDate { get; }
    UserDto CreatedBy { get; }
    DateTime? UpdatedDate { get; }
    UserDto? UpdatedBy { get; }
}
