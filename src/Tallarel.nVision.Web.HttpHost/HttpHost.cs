/*
 * Builds and runs the OWIN self-hosted web server. It serves the front-end files, SignalR hubs,
 * each module's REST API and the VNC WebSocket proxy, and forwards marker paths to a back-end
 * server. The constructor does the process-wide SignalR setup: hub loggers, an authorization
 * module built from the Helpdesk container or else the BusinessView one, and the hub assembly
 * locator. Start composes the middleware pipeline in order. Stop and Dispose release the listener.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.HttpHost.HttpReverseProxy;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;

namespace Tallarel.nVision.Web.HttpHost
{
    using Tallarel.BusinessView.SignalR;
    using Tallarel.Helpdesk.SignalR;
    using Tallarel.nVision.Web.RestApiHost.Middleware;
    using Tallarel.nVision.Web.RestApiHost.Middleware.UrlRewrite;
    using Tallarel.nVision.Web.SignalR;
    using Castle.MicroKernel.Lifestyle;
    using Castle.Windsor;
    using Microsoft.AspNet.SignalR;
    using Microsoft.AspNet.SignalR.Hubs;
    using Microsoft.Owin;
    using Microsoft.Owin.Cors;
    using Microsoft.Owin.FileSystems;
    using Microsoft.Owin.Hosting;
    using Microsoft.Owin.StaticFiles;
    using Microsoft.Owin.StaticFiles.ContentTypes;
    using Owin;
    using Owin.WebSocket.Extensions;
    using SqueezeMe;
    using System;
    using System.IO;
    using System.Linq;

    public class HttpHost : IDisposable
    {
        private readonly IHttpHostConfig _config;

        private readonly IWindsorContainer _container;

        private readonly IHttpHostModulesConfig _httpHostModulesConfig;

        private readonly ILogger _logger;

        private readonly IVncConfig _vncConfig;

        /// <summary>
        /// Handle returned by WebApp.Start. It is null before Start and after Stop, so a second
        /// Stop does nothing.
        /// </summary>
        private IDisposable _host;

        public HttpHost(IHttpHostConfig config, IVncConfig vncConfig, IHttpHostModulesConfig httpHostModulesConfig, ILoggerFactory loggerFactory)
        {
            _config = config;
            _vncConfig = vncConfig;
            _logger = loggerFactory.Get("RestAPI");
            _httpHostModulesConfig = httpHostModulesConfig;

            // SingleOrDefault throws if two modules share a name; a module that isn't configured
            // yields a null container.
            var busViewContainer = _httpHostModulesConfig.Modules.SingleOrDefault(x => x.ModuleName == nVisionWebModule.BusinessView)?.Container;
            var hdContainer = _httpHostModulesConfig.Modules.SingleOrDefault(x => x.ModuleName == nVisionWebModule.Helpdesk)?.Container;
#pragma warning disable CS0618 // Type or member is obsolete
            // The AuthorizeModule is added to the hub pipeline only when at least one of these two
            // modules is configured.
            if (hdContainer != null || busViewContainer != null)
            {
                IWindsorContainer signalRContainer =null;
                
                if (hdContainer != null)
                {
                    // Helpdesk takes precedence: when both modules exist, its container is the
                    // parent used for authorization.
                    signalRContainer = hdContainer;
                    // Assigned on the hub type rather than on an instance, so every SignalRHub
                    // uses this logger.
                    SignalRHub.SignalRConnectionsLogger = hdContainer.Resolve<ISignalRConnectionsLogger>();
                }
                
                if (busViewContainer != null)
                {
                    if (signalRContainer == null)
                    {
                        signalRContainer = busViewContainer;
                    }
                    SignalRHubSt.SignalRConnectionsLogger = busViewContainer.Resolve<ISignalRConnectionsLogger>();
                }

                var parentContainer = signalRContainer;
                _container = new WindsorContainer();

                parentContainer.AddChildContainer(_container);
                // Connection authorization is built from the parent container and method
                // authorization from AuthorizeHubMethodInvocation, and both go into one module.
                var module = new AuthorizeModule(new SignalRAuthorizationAttribute(parentContainer), new AuthorizeHubMethodInvocation());

                // GlobalHost is process-wide, so constructing a second HttpHost adds another
                // module to the same pipeline.
                GlobalHost.HubPipeline.AddModule(module);
            }

            // Replaces SignalR's hub discovery with SignalRAssemblyLocator, which scans every
            // non-dynamic assembly loaded in the app domain.
            GlobalHost.DependencyResolver.Register(
                typeof(IAssemblyLocator),
                () => new SignalRAssemblyLocator());
#pragma warning restore CS0618 // Type or member is obsolete
            ConverterInitializer.AddConverterAttributes(new[] { typeof(DomainCore.ISpecification<>), typeof(DomainCore.IOrdering<>) });
        }

        public void Dispose()
        {
            this.Stop();
        }

        public void Start()
        {
            var baseAddress = $"{_config.HttpScheme}://{_config.HttpHost}:{_config.HttpPort}/";

            _logger.Info("Preparing http host on: " + baseAddress + "...");

            this._host = WebApp.Start(
                baseAddress,
                app =>
                {
                    // OWIN runs middleware in registration order, so HSTS comes first and the
                    // reverse proxy registered last sees only requests that no earlier stage
                    // answered.
                    if (_config.IsHttps())
                    {
                        app.Use(typeof(HstsMiddleware));
                    }
                    // Only responses of type application/json are compressed.
                    app.UseCompression(new[] { "application/json" });
                    // Runs before the file server, so GET /ac/users (no dot after /ac/) is served
                    // as /ac/index.html while /ac/app.js passes unchanged. GET /chat/x becomes
                    // /nVision/chat, which the reverse proxy forwards when the marker is /nVision.
                    app.Use(
                        typeof(UrlRewriteMiddleware),
                        new UrlRewriteOptions()
                        {
                            Rules =
                                {
                                    new UrlRewriteRule() { NewUrl = "/ac/index.html", Condition = @"^\/ac\/[^.]*$", Method = "GET" },
                                    new UrlRewriteRule() { NewUrl = "/nVision/chat", Condition = @"^\/chat\/[^.]*$", Method = "GET" }
                               }
                        });

                    // Static serving is skipped without an error when the front-end folder doesn't
                    // exist.
                    if (Directory.Exists(_config.FrontEnd_StaticContentPath))
                    {
                        ServeStaticFiles(app);
                    }

                    if (_config.EnableCorsOnRestApi)
                    {
                        app.UseCors(CorsOptions.AllowAll);
                    }

                    // Branch the pipeline here for requests that start with "/signalr"
                    app.MapSignalR(new HubConfiguration { EnableJSONP = true, EnableDetailedErrors = _config.DevelopmentMode });

                    // Each module's REST API is mounted under its own path; the Map configuration
                    // lambda runs once while the pipeline is built, not per request.
                    foreach (var map in _httpHostModulesConfig.Modules)
                    {
                        app.Map(map.RestApiPath, builder =>
                        {
                            // A new, empty child container is attached to the module's container
                            // each time this branch is configured.
                            map.Container.AddChildContainer(new WindsorContainer());

                            // The bootstrapper is resolved inside a Windsor scope, so scoped
                            // dependencies are released once configuration finishes.
                            using (map.Container.BeginScope())
                            {
                                map.Container.Resolve<WindsorWebApiBootstrapper>().Configure(builder, _config.DevelopmentMode);
                            }
                        });
                        // Every module with this flag maps the same ProxyLocationRegex pattern;
                        // the proxy socket gets its dependencies from that module's container.
                        if (map.IsWSServerSupported)
                        {
                            app.MapWebSocketPattern<VncProxyWebSocket>(
                                _vncConfig.ProxyLocationRegex,
                                new WindsorServiceLocator(map.Container));
                        }
                    }
                    // This is the last stage: it forwards paths that start with the marker and
                    // passes any others on to the next middleware.
                    app.Use<HttpReverseProxyMiddleware>();
                });

            _logger.Info("Http host running on " + baseAddress);

            // This log line follows IVncConfig.IsWSServerSupported, which is separate from the
            // per-module flag that maps the WebSocket route.
            if (_vncConfig.IsWSServerSupported)
            {
                _logger.Info(
                    $@"VNC WebSocket proxy listening on: {(_config.IsHttps() ? "wss" : "ws")}://{
                        _config.HttpHost}:{
                        _config.HttpPort}{_vncConfig.ProxyLocationRegex}/* -> {
                        _vncConfig.ProxyURI}/*");
            }
            else
            {
                _logger.Info("WebSockets are NOT supported on this system!");
            }
        }

        public void Stop()
        {
            if (_host != null)
            {
                _host.Dispose();
                _host = null;
            }
        }

        /// <summary>
        /// Serves files from FrontEnd_StaticContentPath plus the given subfolder. With an empty
        /// requestPath the files are mounted at the site root, so ("/hd", "") maps /index.html to
        /// the static path + /hd/index.html. Each call builds new options and registers .json as
        /// application/json on their content type provider.
        /// </summary>
        private FileServerOptions AppendRequestStaticFilesRoute(string staticContentPath, string requestPath = "")
        {
#pragma warning disable CS0618 // Type or member is obsolete
            var staticFileOptions = string.IsNullOrEmpty(requestPath)
                                               ? new FileServerOptions
                                               {
                                                   FileSystem = new PhysicalFileSystem(
                                                       _config.FrontEnd_StaticContentPath
                                                       + staticContentPath)
                                               }
                                               : new FileServerOptions
                                               {
                                                   RequestPath = new PathString(requestPath),
                                                   FileSystem = new PhysicalFileSystem(
                                                       _config.FrontEnd_StaticContentPath
                                                       + staticContentPath)
                                               };
#pragma warning restore CS0618 // Type or member is obsolete
            ((FileExtensionContentTypeProvider)staticFileOptions.StaticFileOptions.ContentTypeProvider).Mappings.Add(".json", "application/json");
            return staticFileOptions;
        }

        /// <summary>
        /// The root mount serving the hd folder is registered last, so /ac and /st requests reach
        /// their own folders first.
        /// </summary>
        private void ServeStaticFiles(IAppBuilder appBuilder)
        {
            // support for ng-hd legacy front-end
            var staticFileOptionsNgHdLegacy = AppendRequestStaticFilesRoute("/ac", "/ac");
            appBuilder.UseFileServer(staticFileOptionsNgHdLegacy);

            // split business view and helpdesk FE static files
            var staticFileOptionsStatic = AppendRequestStaticFilesRoute("/st", "/st");
            appBuilder.UseFileServer(staticFileOptionsStatic);

            var staticFileOptions = AppendRequestStaticFilesRoute("/hd", "");
            appBuilder.UseFileServer(staticFileOptions);
        }
    }
}
