/*
 * Rejects a cancel request whose report ID is the empty Guid.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.CancelReport;

public class CancelReportCommandValidator : AbstractValidator<CancelReportCommand>
{
    public CancelReportCommandValidator()
    {
        RuleFor(x => x.Id).NotEmpty();
    }
}
