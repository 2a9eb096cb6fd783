/*
 * Declares the placement and permission members of a report template contract. Predefined status,
 * predefined space type, the space and folder that hold the template, and the soft-deleted flag
 * are get-only. The Can flags and IsFavorite have setters, so they can be filled in after the
 * object is built.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public interface IReportTemplateDto
{
    public bool IsPredefined { get; }
    public PredefinedSpaceType? PredefinedSpaceType { get; }

    public ReportTemplateSpaceSimpleDto Space { get; }
    public ReportTemplateFolderDto Folder { get; }

    public bool SoftDeleted { get; }

    public bool CanEdit { get; set; }
    public bool CanMove { get; set; }
    public bool CanDelete { get; set; }
    public bool CanAddToFavorite { get; set; }
    public bool IsFavorite { get; set; }
}
