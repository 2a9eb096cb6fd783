/*
 * Wires the DevExpress reporting stack into dependency injection through the single public call
 * AddReporting. Besides registering services, it changes process-wide static state: the XPO log
 * transport, the designer data binding mode, SQL custom query validation and the set of criteria
 * functions. These settings therefore reach every report in the process, not only the container
 * being built. Registrations supply the application's storage, schema, wizard, data source,
 * validation, connection and exception handling types.
 */
using DevExpress.AspNetCore;
using DevExpress.AspNetCore.Reporting;
using DevExpress.Data.Filtering;
using DevExpress.DataAccess;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Web;
using DevExpress.Utils;
using DevExpress.Xpo.Logger;
using DevExpress.XtraReports.Configuration;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.DbSchema;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.DocumentViewer;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.QueryValidator;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.SqlConnectionProvider;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Storages;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Wizard;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds DevExpress reporting services and configurations to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <param name="configuration">The application configuration.</param>
    /// <returns>The updated service collection.</returns>
    public static IServiceCollection AddReporting(
        this IServiceCollection services,
        IConfiguration configuration
    )
    {
        // XpoLogger forwards each XPO log message to Serilog, as a warning when the query took
        // over one minute and as debug otherwise; the transport is static, so it covers the whole
        // process.
        LogManager.SetTransport(new XpoLogger());

        // designer XtraReports configuration
        Settings.Default.UserDesignerOptions.DataBindingMode = DataBindingMode.ExpressionsAdvanced;

        // datasource configurations
        SqlDataSource.DisableCustomQueryValidation = false;

        // CustomWebDocumentViewerExceptionHandler reads this accessor's call context to decide
        // whether a caller holds ReportAdmin and may see SQL error details.
        services.AddCallContextAccessor();

        // add devexpress services
        services.AddDevExpressControls();
        // Layouts go through DbReportTemplateStorageWebExtension, one per request scope;
        // ReportDesignerController receives it as its ReportStorageWebExtension parameter and
        // reads layouts with it in GetDesignerModel.
        services.AddScoped<ReportStorageWebExtension, DbReportTemplateStorageWebExtension>();
        services.AddScoped<IDataSourceWizardDBSchemaProviderExFactory, CustomDataSourceWizardDbSchemaProviderExFactory>();

        // The preview customization service, report resolver and object data source injector are
        // all scoped, so each request scope gets its own instances.
        services.AddScoped<PreviewReportCustomizationService, Services.ObjectDataSources.Services.CustomPreviewReportCustomizationService>();
        services.AddScoped<IWebDocumentViewerReportResolver, Services.ObjectDataSources.Services.WebDocumentViewerReportResolver>();
        services.AddScoped<IObjectDataSourceInjector, Services.ObjectDataSources.Services.ObjectDataSourceInjector>();
        // Transient, so each resolution creates a new validator; the DisableCustomQueryValidation
        // = false setting above keeps custom query validation on.
        services.AddTransient<ICustomQueryValidator, CustomSqlQueryValidator>();
        // Singleton, unlike the scoped services around it, so one provider lives for the
        // application's lifetime and callers obtain a MediatorScope through it.
        services.AddSingleton<IScopedMediatorProvider, Services.ObjectDataSources.Services.ScopedMediatorProvider>();

        // These types go through the DevExpress reporting configurator rather than plain
        // registrations, split between designer-side wizard services and the viewer's connection
        // factory.
        services.ConfigureReportingServices(configurator =>
        {
            configurator.ConfigureReportDesigner(designerConfigurator =>
            {
                designerConfigurator.RegisterObjectDataSourceWizardTypeProvider<Services.ObjectDataSources.Services.CustomObjectDataSourceWizardTypeProvider>();
                designerConfigurator.RegisterObjectDataSourceConstructorFilterService<Services.ObjectDataSources.Services.CustomObjectDataSourceConstructorFilterService>();
                designerConfigurator.RegisterDataSourceWizardConnectionStringsProvider<SqlDataSourceWizardConnectionStringsProvider>();
                designerConfigurator.RegisterSqlDataSourceWizardCustomizationService<CustomSqlDataSourceWizardCustomizationService>();
            });
            configurator.ConfigureWebDocumentViewer(viewerConfigurator =>
            {
                // The document viewer opens SQL connections through SqlConnectionProviderFactory.
                viewerConfigurator.RegisterConnectionProviderFactory<SqlConnectionProviderFactory>();
            });
        });

        // Application subclasses are registered, scoped, under the DevExpress base types for
        // viewer operation logging and report wizard customization.
        services.AddScoped<WebDocumentViewerOperationLogger, CustomWebDocumentViewerOperationLogger>();
        services.AddScoped<ReportWizardCustomizationService, CustomReportWizardCustomizationService>();

        // Makes each object data source repository injectable and trusted for layout
        // deserialization.
        services.AddObjectDataSourceRepositories();
        services.AddExceptionHandlers();

        // register custom functions
        RegisterCustomFunctions();

        services.AddTransient<ILayoutService, Services.ReportTemplates.LayoutService>();

        return services;
    }

    /// <summary>
    /// Adds object data source repositories to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <returns>The updated service collection.</returns>
    private static IServiceCollection AddObjectDataSourceRepositories(
        this IServiceCollection services
    )
    {
        // Each listed type is registered transient under its own concrete type and added to the
        // DevExpress trusted class list, so report layouts naming it may be deserialized; an empty
        // list registers nothing.
        foreach (var repositoryType in ObjectDataSourceHelper.GetRepositoryTypes())
        {
            services.AddTransient(repositoryType);
            DeserializationSettings.RegisterTrustedClass(repositoryType);
        }

        return services;
    }

    /// <summary>
    /// Adds exception handlers to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <returns>The updated service collection.</returns>
    private static IServiceCollection AddExceptionHandlers(this IServiceCollection services)
    {
        // All three handlers are scoped; the viewer handler's localizer and call context accessor
        // are resolved from the container, the accessor coming from AddCallContextAccessor in
        // AddReporting.
        services.AddScoped<
            global::DevExpress.XtraReports.Web.ReportDesigner.Services.IReportDesignerExceptionHandler,
            CustomReportDesignerExceptionHandler
        >();
        services.AddScoped<
            global::DevExpress.XtraReports.Web.QueryBuilder.Services.IQueryBuilderExceptionHandler,
            CustomQueryBuilderExceptionHandler
        >();
        services.AddScoped<
            IWebDocumentViewerExceptionHandler,
            CustomWebDocumentViewerExceptionHandler
        >();

        return services;
    }

    /// <summary>
    /// Registers custom functions for reports.
    /// </summary>
    private static void RegisterCustomFunctions()
    {
        // Functions are registered on the static CriteriaOperator, so they are callable from any
        // report expression in the process; each registration passes a new instance.
        CriteriaOperator.RegisterCustomFunction(
            new Functions.DataRateFunctions.ConvertDataRateFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.DataRateFunctions.FormatDataRateFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.DataStorageFunctions.ConvertDataSizeFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.DataStorageFunctions.FormatDataSizeFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.FrequencyFunctions.ConvertFrequencyFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.FrequencyFunctions.FormatFrequencyFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.TimeFunctions.ConvertTimeSpanToSecondsFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.TimeFunctions.ConvertSecondsToTimeSpanFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.TimeFunctions.ConvertTimeSpanToMinutesFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.TimeFunctions.ConvertMinutesToTimeSpanFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.TimeFunctions.FormatTimeSpanFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.LocalizationFunctions.GetLocalizedStringFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.LocalizationFunctions.GetLocalizedStringsFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.DateTimeFunctions.ConvertDateTimeToUtcFunction()
        );
        // Eight array functions complete the list, registered the same way as the ones above.
        CriteriaOperator.RegisterCustomFunction(
            new Functions.ArrayFunctions.ContainsStringFunction()
        );
        CriteriaOperator.RegisterCustomFunction(new Functions.ArrayFunctions.ContainsIntFunction());
        CriteriaOperator.RegisterCustomFunction(new Functions.ArrayFunctions.SplitStringFunction());
        CriteriaOperator.RegisterCustomFunction(new Functions.ArrayFunctions.SplitIntFunction());
        CriteriaOperator.RegisterCustomFunction(new Functions.ArrayFunctions.AnyFunction());
        CriteriaOperator.RegisterCustomFunction(new Functions.ArrayFunctions.OrderStringsFunction());
        CriteriaOperator.RegisterCustomFunction(
            new Functions.ArrayFunctions.HaveCommonIntElementsFunction()
        );
        CriteriaOperator.RegisterCustomFunction(
            new Functions.ArrayFunctions.ArrayCountFunction()
        );
    }
}
