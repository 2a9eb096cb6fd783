/*
 * Validates the add command: TemplateId must be non-empty, Name follows the shared parameter set
 * name rule, and Parameters must be present, with each item checked by the shared parameter rule.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.AddReportParameterSet;

using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;
using FluentValidation;

public class AddReportParameterSetCommandValidator : AbstractValidator<AddReportParameterSetCommand>
{
    public AddReportParameterSetCommandValidator()
    {
        this.RuleFor(x => x.TemplateId).NotEmpty();

        this.RuleFor(x => x.Name).ReportParameterSetName();
        // RuleForEach does nothing on a null collection, so this rule is what rejects a missing
        // parameter list.
        this.RuleFor(x => x.Parameters).NotNull();
        this.RuleForEach(x => x.Parameters).ReportParameter();
    }
}
