using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

public class ReportListItemDto
{
    public required Guid Id { get; init; }
    public required ReportTemplateSimpleDto Template { get; init; }
    public required ReportScheduleSimpleDto Schedule { get; set; }
    public required ReportTrigger Trigger { get; init; }
    public required UserDto CreatedBy { get; init; }
    public required DateTime CreatedDate { get; init; }
    public required DateTime ScheduleTime { get; init; }
    public required DateTime? StartedDate { get; init; }
    public required DateTime? CompletedDate { get; init; }
    public required DateTime? DeliveredDate { get; init; }
    public required ReportStatus GenerationStatus { get; init; }
    public required ReportGenerationErrorCode? GenerationErrorCode { get; init; }
    public required ReportDeliveryStatus? DeliveryStatus { get; init; }
    public required ReportDeliveryErrorCode? DeliveryErrorCode { get; init; }
    [JsonIgnore]
    public string EmailAddressesJson { get; init; }
    public required IReadOnlyCollection<string> EmailAddresses { get; set; }

    public required bool NeedsAttention { get; init; }
}
