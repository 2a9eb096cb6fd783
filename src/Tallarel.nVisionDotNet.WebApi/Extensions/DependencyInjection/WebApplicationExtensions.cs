/*
 * Serves the single-page apps from disk. ConfigureWebRootFileProvider resolves the web root
 * against the content root, creates the folder if needed and replaces the environment's file
 * provider. It should run before either routing method, because the static file middleware reads
 * that provider. One routing setup serves three SPA folders plus a path-base-aware catch-all; the
 * other serves a single root index.html.
 */
using Tallarel.nVisionDotNet.WebApi.Middlewares;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;

using StaticFilesEndpointRouteBuilderExtensions = Tallarel.nVisionDotNet.WebApi.Extensions.StaticFilesEndpointRouteBuilderExtensions;

namespace Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;

public static class WebApplicationExtensions
{
    public static WebApplication ConfigureWebRootFileProvider(this WebApplication app)
    {
        ILogger logger = app.Services.GetRequiredService<ILoggerFactory>()
                            .CreateLogger("ConfigureWebRootFileProvider");
        string webRoot = app.Configuration.GetWebRoot();
        IWebHostEnvironment environment = app.Environment;

        logger.LogDebug("Configuring WebRootFileProvider. ContentRootPath: {ContentRootPath}, WebRoot: {WebRoot}",
                        environment.ContentRootPath, webRoot);

        // With ContentRootPath "/app" and the default "spa", this gives "/app/spa"; an absolute
        // webRoot replaces the content root, and GetFullPath resolves any "..".
        environment.WebRootPath = Path.GetFullPath(Path.Combine(environment.ContentRootPath, webRoot));

        if (!Directory.Exists(environment.WebRootPath))
        {
            logger.LogWarning("Configured WebRootPath {WebRootPath} does not exist, creating directory",
                              environment.WebRootPath);
            // PhysicalFileProvider throws for a missing root, so creating the folder keeps startup
            // from failing.
            Directory.CreateDirectory(environment.WebRootPath);
        }

        environment.WebRootFileProvider = new PhysicalFileProvider(environment.WebRootPath);

        logger.LogDebug("Configured WebRootFileProvider. WebRootPath: {WebRootPath}",
                        environment.WebRootPath);

        return app;
    }

    public static WebApplication ConfigureRoutingToNVisionSpas(this WebApplication app)
    {
        // UseDefaultFiles must come before UseStaticFiles so that directory requests are rewritten
        // to index.html before files are looked up.
        app.UseMiddleware<AuthorizationCodeMiddleware>()
           .UseMiddleware<UseHdSpaForNonPathBaseRouteMiddleware>()
           .UseDefaultFiles();

        app.UseStaticFiles(StaticFilesEndpointRouteBuilderExtensions.StaticFileOptions);

        //there are three spa: HD, Administration Console, Status
        app.MapFallbackToSpaWithNoCache("hd");
        app.MapFallbackToSpaWithNoCache("ac");
        app.MapFallbackToSpaWithNoCache("st");
        // The catch-all fallback is less specific than the "/hd/…" style patterns above, so it
        // only handles other paths. It serves "/index.html" when the request's PathBase ends with
        // the path base, and "/hd/index.html" otherwise.
        app.MapFallbackToFileDependingOnPathBase(app.Configuration.GetPathBase(), "hd");

        return app;
    }

    public static WebApplication ConfigureRoutingToConnectProSpa(this WebApplication app)
    {
        app.UseMiddleware<AuthorizationCodeMiddleware>()
            .UseDefaultFiles();
        app.UseStaticFiles(StaticFilesEndpointRouteBuilderExtensions.StaticFileOptions);

        // Any unmatched route is sent to the root index.html, which is served with no-cache.
        app.MapFallbackToDefaultFileNameWithNoCache();

        return app;
    }
}
