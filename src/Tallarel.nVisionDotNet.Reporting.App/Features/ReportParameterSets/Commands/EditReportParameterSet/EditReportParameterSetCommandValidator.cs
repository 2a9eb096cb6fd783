/*
 * Rejects an edit with an empty Id, an invalid name, or a null parameter array, and applies the
 * shared parameter rule to each element.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.EditReportParameterSet;

using FluentValidation;
using static Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules.ReportParameterSetRules;

public class EditReportParameterSetCommandValidator : AbstractValidator<EditReportParameterSetCommand>
{
    public EditReportParameterSetCommandValidator()
    {
        this.RuleFor(x => x.Id).NotEmpty();

        this.RuleFor(x => x.Name).ReportParameterSetName();
        // NotNull comes first because RuleForEach checks each element and has nothing to check on
        // a null array.
        this.RuleFor(x => x.Parameters).NotNull();
        this.RuleForEach(x => x.Parameters).ReportParameter();
    }
}
