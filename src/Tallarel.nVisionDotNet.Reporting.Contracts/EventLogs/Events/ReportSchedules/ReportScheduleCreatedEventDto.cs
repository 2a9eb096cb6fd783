/*
 * Event payload for a new report schedule, holding the template's id and name, file format,
 * frequency and start date. Recipients starts as an empty instance, so it is non-null unless a
 * caller assigns null.
 */
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleCreatedEventDto : IDomainEventDto
{
    public Guid ReportTemplateId { get; init; }
    public required string ReportTemplateName { get; init; }

    public required ReportFileFormat FileFormat { get; init; }
    public required ReportFrequencyDto Frequency { get; init; }
    public required DateTime StartDate { get; init; }

    public ReportRecipientDto Recipients { get; set; } = new();
}
