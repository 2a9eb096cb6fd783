/*
 * A generate request needs a non-empty template ID and a non-null parameter list. Each parameter
 * must also pass the shared report-parameter rules.
 */
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.GenerateReport;

public class GenerateReportCommandValidator : AbstractValidator<GenerateReportCommand>
{
    public GenerateReportCommandValidator()
    {
        RuleFor(x => x.TemplateId).NotEmpty();
        RuleFor(x => x.Parameters).NotNull();
        RuleForEach(x => x.Parameters).ReportParameter();
    }
}
