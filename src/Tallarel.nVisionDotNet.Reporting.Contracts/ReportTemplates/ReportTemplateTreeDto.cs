using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public class ReportTemplateTreeDto : AuditDto
{
    public required Guid Id { get; init; }
    public required string Url { get; init; }
    public required string Name { get; init; }
    public string Description { get; init; }
    public required bool IsPredefined { get; init; }
    public required PredefinedSpaceType? PredefinedSpaceType { get; init; }
    public required IReadOnlyCollection<ReportScheduleDto> Schedules { get; init; }
    public required IReadOnlyCollection<ReportParameterSetDto> Parameters { get; init; }
    public bool ParametersMismatch =>
        Schedules.Any(x => x.ParametersMismatch) || Parameters.Any(x => x.ParametersMismatch);

    public bool CanEdit { get; set; }
    public bool CanMove { get; set; }
    public bool CanDelete { get; set; }
    public bool CanAddToFavorite { get; set; }
    public bool IsFavorite { get; set; }
}
