// Stand-in for NSwag.AspNet.Owin (not served here): UseSwaggerUi serves, below the path where it
// is added, the OpenAPI document of an assembly's Web API controllers at /swagger/v1/swagger.json
// and at /swagger/ a page that lists its operations.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Owin;
using NSwag.Generation.WebApi;
using Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace NSwag.AspNet.Owin
{
    /// <summary>
    /// Holds only a title and the generator settings, so both paths stay fixed below; NSwag's
    /// settings class also lets Path and DocumentPath be set.
    /// </summary>
    public class SwaggerUiSettings
    {
        public string DocumentTitle { get; set; } = "Swagger UI";

        public WebApiOpenApiDocumentGeneratorSettings GeneratorSettings { get; } = new WebApiOpenApiDocumentGeneratorSettings();
    }

    public static class SwaggerUiExtensions
    {
        private const string UiPath = "/swagger";
        private const string DocumentPath = "/swagger/v1/swagger.json";

        public static IAppBuilder UseSwaggerUi(this IAppBuilder app, Assembly webApiAssembly, Action<SwaggerUiSettings> configure)
        {
            var settings = new SwaggerUiSettings();
            configure(settings);
            Task<string> document = null;
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                var path = context.Request.Path.Value ?? string.Empty;
                if (path.Equals(DocumentPath, StringComparison.OrdinalIgnoreCase))
                {
                    // Built once, on the first request, with the path base of that request.
                    document = document ?? GenerateAsync(webApiAssembly, settings, context.Request.PathBase.Value);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    await context.Response.WriteAsync(await document);
                }
                else if (path.Equals(UiPath, StringComparison.OrdinalIgnoreCase))
                {
                    context.Response.StatusCode = 301;
                    context.Response.Headers["Location"] = context.Request.PathBase + UiPath + "/";
                }
                else if (path.Equals(UiPath + "/", StringComparison.OrdinalIgnoreCase) || path.Equals(UiPath + "/index.html", StringComparison.OrdinalIgnoreCase))
                {
                    context.Response.ContentType = "text/html; charset=utf-8";
                    await context.Response.WriteAsync(Page.Replace("{title}", System.Net.WebUtility.HtmlEncode(settings.DocumentTitle))
                        .Replace("{document}", context.Request.PathBase + DocumentPath));
                }
                else
                {
                    await next(env);
                }
            }));
        }

        private static async Task<string> GenerateAsync(Assembly webApiAssembly, SwaggerUiSettings settings, string pathBase)
        {
            var generator = new WebApiOpenApiDocumentGenerator(settings.GeneratorSettings);
            var document = await generator.GenerateForControllersAsync(WebApiOpenApiDocumentGenerator.GetControllerClasses(webApiAssembly));
            document.BasePath = string.IsNullOrEmpty(pathBase) ? "/" : pathBase;
            return document.ToJson();
        }

        /// <summary>
        /// The page is a plain table of operations filled from the document, unlike NSwag, which
        /// serves the interactive Swagger UI app from embedded files.
        /// </summary>
        private const string Page = @"<!DOCTYPE html>
<html><head><meta charset=""utf-8""><title>{title}</title>
<style>body{font-family:Tahoma,sans-serif;font-size:13px}td{padding:2px 8px;vertical-align:top}.m{font-weight:bold;text-transform:uppercase}</style></head>
<body><h2>{title}</h2><p>OpenAPI document: <a href=""{document}"">{document}</a></p><table id=""ops""></table>
<script>
fetch('{document}').then(function (r) { return r.json(); }).then(function (doc) {
  var table = document.getElementById('ops');
  Object.keys(doc.paths || {}).sort().forEach(function (path) {
    Object.keys(doc.paths[path]).forEach(function (method) {
      var op = doc.paths[path][method], row = table.insertRow();
      row.insertCell().textContent = method; row.cells[0].className = 'm';
      row.insertCell().textContent = path;
      row.insertCell().textContent = (op.tags || []).join(', ');
      row.insertCell().textContent = op.summary || '';
    });
  });
});
</script></body></html>";
    }
}
