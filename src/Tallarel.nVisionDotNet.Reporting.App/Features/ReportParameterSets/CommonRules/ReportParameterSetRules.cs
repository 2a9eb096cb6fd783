/*
 * Supplies reusable FluentValidation rule extensions for report parameter sets. The name rule
 * requires non-empty text of at most 200 characters. The parameter rule rejects single- or
 * multi-value parameters whose data is null.
 */
using FluentValidation;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;

public static class ReportParameterSetRules
{
    public const int NameMaxLength = 200;

    public static IRuleBuilder<T, string> ReportParameterSetName<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);

    public static IRuleBuilder<T, ReportParameterDto> ReportParameter<T>(this IRuleBuilder<T, ReportParameterDto> ruleBuilder)
        => ruleBuilder
            .Must(p =>
            {
                    // Only the single- and multi-value subtypes are checked. Any other subtype
                    // passes, and so does a null parameter, because it falls to the discard arm.
                    return p switch
                    {
                        SingleValueReportParameterDto single => single.Data != null,
                        MultiValueReportParameterDto multi => multi.Data != null,
                        _ => true
                    };
            })
            .WithMessage("Parameter data cannot be null.");
}
