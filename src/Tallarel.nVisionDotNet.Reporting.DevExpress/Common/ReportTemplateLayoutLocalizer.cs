/*
 * Supplies one lazily created, process-wide IStringLocalizer for the ReportTemplateLayout
 * resources. The first read of Instance builds a private service collection with localization
 * (resources under the Localization path) and logging. It then asks that collection's factory for
 * a localizer with base name ReportTemplateLayout in the assembly that defines
 * ReportTemplateLayout. Later reads reuse the same localizer.
 */
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

internal class ReportTemplateLayoutLocalizer
{
    private static readonly object Lock = new object();
    private static ReportTemplateLayoutLocalizer? _instance;

    public static ReportTemplateLayoutLocalizer Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each building one.
            if (_instance is null)
            {
                lock (Lock)
                {
                    if (_instance is null)
                    {
                        _instance = new ReportTemplateLayoutLocalizer();
                    }
                }
            }
            return _instance;
        }
    }
    public IStringLocalizer Localizer { get; private set; }

    private ReportTemplateLayoutLocalizer()
    {
        var services = new ServiceCollection();

        services.AddLocalization(options =>
        {
            options.ResourcesPath = "Localization";
        });
        services.AddLogging();

        var serviceProvider = services.BuildServiceProvider();

        var factory = serviceProvider.GetRequiredService<IStringLocalizerFactory>();

        Localizer = factory.Create(
            "ReportTemplateLayout",
            typeof(ReportTemplateLayout).Assembly.GetName().Name!
        );
    }
}
