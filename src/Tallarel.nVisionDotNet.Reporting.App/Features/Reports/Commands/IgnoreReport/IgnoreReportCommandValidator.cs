/*
 * Validates IgnoreReportCommand: NotEmpty rejects an Id equal to Guid.Empty, the default Guid
 * value.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.IgnoreReport;

public class IgnoreReportCommandValidator : AbstractValidator<IgnoreReportCommand>
{
    public IgnoreReportCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
