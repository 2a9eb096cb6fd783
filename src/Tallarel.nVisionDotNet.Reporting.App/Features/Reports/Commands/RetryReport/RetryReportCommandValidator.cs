/*
 * Validates RetryReportCommand only by requiring an Id other than Guid.Empty; its flags are not
 * checked.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.RetryReport;

public class RetryReportCommandValidator : AbstractValidator<RetryReportCommand>
{
    public RetryReportCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
