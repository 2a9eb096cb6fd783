/*
 * A single asynchronous entry point that activates report templates and can be cancelled by token.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    public interface IReportTemplateActivationService
    {
        Task ActivateAsync(CancellationToken cancellationToken = default);
    }
}
