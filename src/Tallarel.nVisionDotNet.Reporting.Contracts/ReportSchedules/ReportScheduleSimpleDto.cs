using System;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using System.Text.Json.Serialization;


namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public class ReportScheduleSimpleDto : AuditDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ReportFileFormat FileFormat { get; init; }
    [JsonIgnore]
    public string RecipientJson { get; init; }
    public required ReportRecipientDto Recipient { get; set; }
    [JsonIgnore]
    public string Cron { get; init; }
    public required ReportFrequencyDto Frequency { get; set; }
    public required DateTime StartDate { get; init; }
    public required bool ParametersMismatch { get; init; }
    public bool IsFavorite { get; set; }
    public required bool SoftDeleted { get; init; }
}
