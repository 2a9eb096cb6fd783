/*
 * Rejects a delete command whose Id is Guid.Empty before the handler runs.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.DeleteReportParameterSet;

using FluentValidation;

public class DeleteReportParameterSetCommandValidator : AbstractValidator<DeleteReportParameterSetCommand>
{
    public DeleteReportParameterSetCommandValidator()
    {
        this.RuleFor(x => x.Id).NotEmpty();
    }
}
