/*
 * Registers the reporting application layer with the dependency-injection container in one call.
 * It binds two settings sections and pulls in the shared application services from this assembly.
 * It then adds the seeding, CSV, event-log, permission, schedule and email services by hand, and
 * finally scans the assembly for every ISeeder implementation. Most registrations are scoped, so
 * each scope gets its own instance; the CSV service, the email content provider and the seeders
 * are transient.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.App.Services.Csv;
using Tallarel.nVisionDotNet.Reporting.App.Services.Email;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using Tallarel.nVisionDotNet.Reporting.App.Settings;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddReportingAppServices(this IServiceCollection services, IConfiguration configuration)
        {
            // ReportingSettings is read from a top-level section named after the type, with no
            // validation attached.
            services.Configure<ReportingSettings>(configuration.GetSection(nameof(ReportingSettings)));
            // The module settings come from the nested ModuleSettings:Reporting section.
            // ValidateOnStart makes host startup fail when MaxReportSizeMb is zero or negative,
            // instead of failing at first use.
            services.AddOptions<ReportingModuleSettings>()
                .Bind(configuration.GetSection("ModuleSettings:Reporting"))
                .Validate(settings => settings.MaxReportSizeMb > 0, "ModuleSettings:Reporting:MaxReportSizeMb must be greater than zero.")
                .ValidateOnStart();

            // Hands this assembly to the shared helper, so its registrations come before the
            // explicit ones below.
            services.AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));

            services.AddScoped<IPredefinedReportTemplateService, PredefinedReportTemplateService>();
            services.AddScoped<IPredefinedReportTemplateFolderService, PredefinedReportTemplateFolderService>();
            services.AddScoped<IReportTemplateSeedService, ReportTemplateSeedService>();
            services.AddScoped<IReportTemplateActivationService, ReportTemplateActivationService>();
            services.AddScoped<IReportTemplateFolderSeedService, ReportTemplateFolderSeedService>();
            services.AddScoped<IReportTemplateSpaceSeedService, ReportTemplateSpaceSeedService>();

            services.AddScoped<ISeedService, SeedService>();
            // A transient registration builds a fresh instance on every resolution instead of
            // sharing one per scope.
            services.AddTransient<ICsvService, CsvService>();

            services.AddScoped<IEventLogService, EventLogService>();
            services.AddScoped<IEventLogDomainService, EventLogDomainService>();

            services.AddScoped<IUserPermissionService, UserPermissionService>();
            services.AddScoped<IReportScheduleMapService, ReportScheduleMapService>();
            services.AddScoped<Features.ReportSchedules.Jobs.IReportOccurrenceScheduler, Features.ReportSchedules.Jobs.ReportOccurrenceScheduler>();

            // Email
            services.AddTransient<IEmailContentProvider, EmailContentProvider>();
            services.AddScoped<IEmailResultNotificationService, EmailResultNotificationService>();

            // The automatic registration will be done for all seeders.
            services.Scan(scan => scan.FromAssemblyOf<ISeeder>()
                .AddClasses(classes => classes.AssignableTo<ISeeder>())
                .AsImplementedInterfaces()
                .WithTransientLifetime());

            // Returning the collection lets callers chain further registrations.
            return services;
        }
    }
}
