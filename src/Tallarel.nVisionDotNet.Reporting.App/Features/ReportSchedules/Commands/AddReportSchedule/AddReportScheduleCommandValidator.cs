/*
 * Validates a request to add a report schedule. The template ID must be non-empty, and the name
 * and description follow the shared schedule rules. Exactly one of parameter set ID or parameter
 * values must be supplied, and each parameter value is checked by the shared parameter rule.
 */
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.AddReportSchedule;

public class AddReportScheduleCommandValidator : AbstractValidator<AddReportScheduleCommand>
{
    public AddReportScheduleCommandValidator()
    {
        RuleFor(x => x.TemplateId).NotEmpty();
        RuleFor(x => x.Name).ReportScheduleName();
        RuleFor(x => x.Description).ReportScheduleDescription();

        // With the next rule, this makes the two parameter sources required and mutually
        // exclusive. A request with neither fails here, and a request with both fails below.
        RuleFor(x => x)
            .Must(x => x.ParameterSetId.HasValue || x.ParameterValues is not null)
            .WithMessage("Either 'ParameterSetId' or 'ParameterValues' must be set.");

        RuleFor(x => x)
            .Must(x => !x.ParameterSetId.HasValue || x.ParameterValues is null)
            .WithMessage("Cannot specify both 'ParameterSetId' and 'ParameterValues'.");

        RuleForEach(x => x.ParameterValues)
            .ReportParameter();
    }
}
