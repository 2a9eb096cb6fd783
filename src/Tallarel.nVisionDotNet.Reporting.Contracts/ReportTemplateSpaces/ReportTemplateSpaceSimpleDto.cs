using System;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;

public class ReportTemplateSpaceSimpleDto : AuditDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required bool IsPredefined { get; init; }
    public required PredefinedSpaceType? PredefinedSpaceType { get; init; }
    public required bool CanEdit { get; set; }
    public required bool CanDelete { get; set; }
    public bool CanEditAccess { get; set; }
}
