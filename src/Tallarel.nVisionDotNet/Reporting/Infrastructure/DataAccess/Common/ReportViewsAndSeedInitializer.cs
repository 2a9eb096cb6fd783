/*
 * A background module initializer that runs four awaited steps in a fixed order: activate report
 * templates, migrate report views, seed data, then activate again.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Common;

public sealed class ReportViewsAndSeedInitializer(IViewsManager viewsManager, ISeedService seedService, IReportTemplateActivationService activationService) : IBackgroundModuleInitializer
{
    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // A failure in any step throws and skips the remaining steps.
        await activationService.ActivateAsync(cancellationToken);

        await viewsManager.MigrateAsync(cancellationToken);

        await seedService.SeedAsync(cancellationToken);

        // Activation runs again after seeding so it also covers whatever state SeedAsync leaves
        // behind.
        await activationService.ActivateAsync(cancellationToken);
    }
}
