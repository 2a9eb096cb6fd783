// Stand-in for DevExpress's ASP.NET Core reporting (not served; the designer, viewer and query
// builder are browser clients of a renderer, which is not rebuilt): the registration extensions, the
// controller bases and the services and extension points the Reporting module derives from or
// registers. The controllers answer the designer model and localization; the client's own requests
// (Invoke) are answered with 501, as no client is served.
using System.Reflection;
using System.Xml.Linq;
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using DevExpress.DataAccess.Web;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ReportDesigner;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace DevExpress.AspNetCore
{
    public static class ApplicationBuilderExtensions
    {
        /// <summary>
        /// Returns the builder unchanged and adds no middleware, unlike DevExpress, whose call sets
        /// up the middleware that serves the controls' client resources.
        /// </summary>
        public static IApplicationBuilder UseDevExpressControls(this IApplicationBuilder builder) => builder;
    }

    public static class DevExpressServiceCollectionExtensions
    {
        public static IServiceCollection AddDevExpressControls(this IServiceCollection services)
        {
            // Only these four services are registered here, while DevExpress's
            // AddDevExpressControls registers many more for its controls.
            services.TryAddTransient<IReportDesignerMvcControllerService, MvcControllerService>();
            services.TryAddTransient<IQueryBuilderMvcControllerService, MvcControllerService>();
            services.TryAddTransient<IWebDocumentViewerMvcControllerService, MvcControllerService>();
            services.TryAddTransient<IReportDesignerModelBuilder, ReportDesignerModelBuilder>();
            return services;
        }
    }

    internal sealed class MvcControllerService : IReportDesignerMvcControllerService, IQueryBuilderMvcControllerService, IWebDocumentViewerMvcControllerService
    {
    }

    internal sealed class ReportDesignerModelBuilder : IReportDesignerModelBuilder
    {
        private XtraReport? _report;

        public IReportDesignerModelBuilder Report(XtraReport report)
        {
            _report = report;
            return this;
        }

        public Task<ReportDesignerModel> BuildModelAsync()
        {
            // The model here carries only the layout XML, and with no Report call that is the
            // layout of an empty new XtraReport, whereas DevExpress's builder returns a full
            // designer model with data sources and client settings.
            var report = _report ?? new XtraReport();
            using var stream = new MemoryStream();
            report.SaveLayoutToXml(stream);
            return Task.FromResult(new ReportDesignerModel { ReportLayout = System.Text.Encoding.UTF8.GetString(stream.ToArray()) });
        }
    }
}

namespace DevExpress.AspNetCore.Reporting
{
    public class ReportingSettings
    {
    }

    public class ReportDesignerConfigurationBuilder(IServiceCollection services)
    {
        public void RegisterObjectDataSourceWizardTypeProvider<T>() where T : class, IObjectDataSourceWizardTypeProvider =>
            services.AddScoped<IObjectDataSourceWizardTypeProvider, T>();

        public void RegisterObjectDataSourceConstructorFilterService<T>() where T : class, IObjectDataSourceConstructorFilterService =>
            services.AddScoped<IObjectDataSourceConstructorFilterService, T>();

        public void RegisterDataSourceWizardConnectionStringsProvider<T>() where T : class, IDataSourceWizardConnectionStringsProvider =>
            services.AddScoped<IDataSourceWizardConnectionStringsProvider, T>();

        public void RegisterSqlDataSourceWizardCustomizationService<T>() where T : class, ISqlDataSourceWizardCustomizationService =>
            services.AddScoped<ISqlDataSourceWizardCustomizationService, T>();
    }

    public class WebDocumentViewerConfigurationBuilder(IServiceCollection services)
    {
        public void RegisterConnectionProviderFactory<T>() where T : class, IConnectionProviderFactory =>
            services.AddScoped<IConnectionProviderFactory, T>();
    }

    public class ReportingConfigurationBuilder(IServiceCollection services)
    {
        public ReportingConfigurationBuilder ConfigureReportDesigner(Action<ReportDesignerConfigurationBuilder> configure)
        {
            configure(new ReportDesignerConfigurationBuilder(services));
            return this;
        }

        public ReportingConfigurationBuilder ConfigureWebDocumentViewer(Action<WebDocumentViewerConfigurationBuilder> configure)
        {
            configure(new WebDocumentViewerConfigurationBuilder(services));
            return this;
        }
    }

    public static class ReportingServiceCollectionExtensions
    {
        public static IServiceCollection ConfigureReportingServices(this IServiceCollection services, Action<ReportingConfigurationBuilder> configure)
        {
            configure(new ReportingConfigurationBuilder(services));
            return services;
        }
    }

    /// <summary>
    /// What the designer, viewer and query builder controllers share.
    /// </summary>
    public abstract class ReportingControllerBase : Controller
    {
        public virtual Task<IActionResult> Invoke() =>
            Task.FromResult<IActionResult>(StatusCode(501, new { error = "The reporting client is not served by this stand-in." }));

        public virtual ActionResult GetLocalization() => Json(new Dictionary<string, string>());
    }
}

namespace DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services
{
    public interface IReportDesignerMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services
{
    public interface IQueryBuilderMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services
{
    public interface IWebDocumentViewerMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.ReportDesigner
{
    [Route("api/reporting/designer")]
    public abstract class ReportDesignerController(IReportDesignerMvcControllerService controllerService) : ReportingControllerBase
    {
        protected IReportDesignerMvcControllerService ControllerService { get; } = controllerService;

        protected ActionResult DesignerModel(ReportDesignerModel model) => Json(model);
    }
}

namespace DevExpress.AspNetCore.Reporting.QueryBuilder
{
    [Route("api/reporting/query-builder")]
    public abstract class QueryBuilderController(IQueryBuilderMvcControllerService controllerService) : ReportingControllerBase
    {
        protected IQueryBuilderMvcControllerService ControllerService { get; } = controllerService;
    }
}

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer
{
    [Route("api/reporting/viewer")]
    public abstract class WebDocumentViewerController(IWebDocumentViewerMvcControllerService controllerService) : ReportingControllerBase
    {
        protected IWebDocumentViewerMvcControllerService ControllerService { get; } = controllerService;

        [HttpGet]
        [HttpPost]
        public override Task<IActionResult> Invoke() => base.Invoke();
    }
}

namespace DevExpress.Web.Internal
{
    public class FontProviderSubscriber
    {
    }
}

namespace DevExpress.Web.Resources
{
    public class ResourceManager
    {
    }
}

namespace DevExpress.XtraReports.Web.Extensions
{
    /// <summary>
    /// Where the designer and viewer read and write layouts by URL.
    /// </summary>
    public abstract class ReportStorageWebExtension
    {
        public virtual bool CanSetData(string url) => false;
        public virtual bool IsValidUrl(string url) => false;
        public virtual byte[] GetData(string url) => GetDataAsync(url).GetAwaiter().GetResult();
        public virtual Task<byte[]> GetDataAsync(string url) => Task.FromResult(Array.Empty<byte>());
        public virtual Task<Dictionary<string, string>> GetUrlsAsync() => Task.FromResult(new Dictionary<string, string>());
        public virtual Task SetDataAsync(XtraReport report, string url) => Task.CompletedTask;
        public virtual Task<string> SetNewDataAsync(XtraReport report, string defaultUrl) => Task.FromResult(defaultUrl);
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner
{
    public class ReportDesignerModel
    {
        public string? ReportUrl { get; set; }
        public string? ReportLayout { get; set; }
    }

    public class ReportWizardTemplateCollection : List<DevExpress.XtraReports.Web.ReportDesigner.DataContracts.ReportWizardTemplate>
    {
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner.DataContracts
{
    public class ReportWizardTemplate
    {
        public string ID { get; set; } = "";
        public string Text { get; set; } = "";
        public bool CanInstantlyFinish { get; set; }
    }

    public class CustomWizardData
    {
        public string ReportTemplateID { get; set; } = "";
    }
}

namespace DevExpress.XtraReports.Wizards
{
    public class XtraReportModel
    {
        public string ReportTitle { get; set; } = "";
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner.Services
{
    using DevExpress.XtraReports.Web.ReportDesigner.DataContracts;
    using DevExpress.XtraReports.Wizards;

    public interface IReportDesignerModelBuilder
    {
        IReportDesignerModelBuilder Report(XtraReport report);
        Task<ReportDesignerModel> BuildModelAsync();
    }

    public interface IReportDesignerExceptionHandler
    {
        string GetExceptionMessage(Exception ex);
        string GetUnknownExceptionMessage(Exception ex);
    }

    public abstract class ExceptionHandlerBase
    {
        public virtual string GetExceptionMessage(Exception ex) => ex.Message;
        public virtual string GetUnknownExceptionMessage(Exception ex) => ex.Message;
    }

    public class ReportDesignerExceptionHandler : ExceptionHandlerBase, IReportDesignerExceptionHandler
    {
    }

    public class QueryBuilderExceptionHandler : ExceptionHandlerBase, DevExpress.XtraReports.Web.QueryBuilder.Services.IQueryBuilderExceptionHandler
    {
    }

    public class PreviewReportCustomizationService
    {
        public virtual void CustomizeReport(XtraReport report) { }
        public virtual Task CustomizeReportAsync(XtraReport report) => Task.CompletedTask;
    }

    public class ReportWizardCustomizationService
    {
        public virtual XtraReport TryCreateCustomReport(XtraReportModel model, object dataSource, string dataMember, CustomWizardData customWizardData, XtraReport report) => report;
        public virtual Task<XtraReport> TryCreateCustomReportAsync(XtraReportModel model, object dataSource, string dataMember, CustomWizardData customWizardData, XtraReport report) =>
            Task.FromResult(TryCreateCustomReport(model, dataSource, dataMember, customWizardData, report));
        public virtual void CustomizeReportTypeList(ReportWizardTemplateCollection predefinedTypes) { }
        public virtual Task CustomizeReportTypeListAsync(ReportWizardTemplateCollection predefinedTypes) => Task.CompletedTask;
        public virtual void CustomizeReportOnFinish(XtraReport report) { }
        public virtual Task CustomizeReportOnFinishAsync(XtraReport report) => Task.CompletedTask;
    }
}

namespace DevExpress.XtraReports.Web.QueryBuilder.Services
{
    public interface IQueryBuilderExceptionHandler
    {
        string GetExceptionMessage(Exception ex);
        string GetUnknownExceptionMessage(Exception ex);
    }
}

namespace DevExpress.XtraReports.Web.WebDocumentViewer
{
    public class DocumentCreationException(string message, Exception? innerException = null) : Exception(message, innerException)
    {
    }

    public interface IWebDocumentViewerExceptionHandler
    {
        string GetExceptionMessage(Exception ex);
        string GetUnknownExceptionMessage(Exception ex);
    }

    public class WebDocumentViewerExceptionHandler : DevExpress.XtraReports.Web.ReportDesigner.Services.ExceptionHandlerBase, IWebDocumentViewerExceptionHandler
    {
    }

    public interface IWebDocumentViewerReportResolver
    {
        XtraReport Resolve(string reportEntry);
    }

    public class ReportBuildProperties
    {
        public object? Parameters { get; set; }
    }

    public class ExportedDocument(byte[] bytes, string contentType, string fileName)
    {
        public byte[] Bytes { get; } = bytes;
        public string ContentType { get; } = contentType;
        public string FileName { get; } = fileName;
    }

    /// <summary>
    /// Hooks around opening, building and exporting a report in the viewer.
    /// </summary>
    public class WebDocumentViewerOperationLogger
    {
        public virtual void ReportOpening(string reportId, string reportUrl, string documentId, XtraReport report) { }
        public virtual Action BuildStarting(string reportId, string reportUrl, XtraReport report, ReportBuildProperties buildProperties) => () => { };
        public virtual Task BuildStartedAsync(string reportId, string reportUrl, string documentId, ReportBuildProperties buildProperties) => Task.CompletedTask;
        public virtual ExportedDocument ExportDocumentStarting(string documentId, string asyncExportOperationId, string format, ExportOptions options,
            PrintingSystemBase printingSystem, Func<ExportedDocument> doExportSynchronously) => doExportSynchronously();
    }
}
