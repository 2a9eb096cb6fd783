using System;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public class ReportScheduleDto : AuditDto
{
    public required Guid Id { get; init; }
    [JsonIgnore]
    public string ParametersJson { get; init; }
    public required ReportParameterDto[] Parameters { get; set; }
    [JsonIgnore]
    public string RecipientJson { get; init; }
    public required ReportRecipientDto Recipient { get; set; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ReportFileFormat FileFormat { get; init; }
    [JsonIgnore]
    public string Cron { get; init; }
    public required ReportFrequencyDto Frequency { get; set; }
    public required DateTime StartDate { get; init; }
    public required bool ParametersMismatch { get; init; }
    public bool IsFavorite { get; set; }
    public required bool SoftDeleted { get; init; }
}
