/*
 * Event payload recording a template space's visibility before and after a change, using the
 * domain ReportTemplateSpaceVisibility enum directly; both values are required.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;

public class ReportTemplateSpaceVisibilityChangedEventDto : IDomainEventDto
{
    public required ReportTemplateSpaceVisibility OldVisibility { get; init; }
    public required ReportTemplateSpaceVisibility NewVisibility { get; init; }
}
