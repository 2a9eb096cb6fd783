using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.CommonRules;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Cronos;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.AddReportSchedule;

/// <summary>
/// Add report schedule command
/// </summary>
public class AddReportScheduleCommand : ICommand<Guid>
{
    /// <summary>
    /// The report schedule template id
    /// </summary>
    public Guid TemplateId { get; init; }

    /// <summary>
    /// The report schedule name
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// The report schedule description
    /// </summary>
    public required string Description { get; init; }

    /// <summary>
    /// The report parameter set id
    /// </summary>
    public required Guid? ParameterSetId { get; init; }

    /// <summary>
    /// The report schedule's parameter values
    /// </summary>
    public required ReportParameterDto[]? ParameterValues { get; init; }

    /// <summary>
    /// The report schedule frequency
    /// </summary>
    public required ReportFrequencyDto Frequency { get; set; }

    /// <summary>
    /// The report schedule recipient
    /// </summary>
    public required ReportRecipient Recipient { get; init; }

    /// <summary>
    /// The report schedule a start date
    /// </summary>
    public required DateTime? StartDate { get; init; }

    /// <summary>
    /// The report file format
    /// </summary>
    public required ReportFileFormat FileFormat { get; init; }
}
