using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Routing.Patterns;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;

namespace Tallarel.nVisionDotNet.WebApi.Extensions;

/// <summary>
/// Extended version of MapFallback from StaticFilesEndpointRouteBuilderExtensions that
///  add shortcut /{pathBase} returning /{pathBase}/index.html
///
/// see <a href="https://github.com/dotnet/aspnetcore/blob/599d86e0cd17c0fec94a4f3fe09090332aa5da56/src/Middleware/StaticFiles/src/StaticFilesEndpointRouteBuilderExtensions.cs#L103C1-L151C1">base version code on github</a>
/// </summary>
public static class StaticFilesEndpointRouteBuilderExtensions
{
    /// <summary>
    /// Served as the landing page by every fallback here; responses for this exact file name also
    /// get "no-cache".
    /// </summary>
    private const string DefaultFileName = "index.html";
    private const string Utf8Charset = "; charset=utf-8";

    // MIME types that should always have charset=utf-8 appended
    private static readonly HashSet<string> TextBasedMimeTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "text/html",
        "text/css",
        "text/javascript",
        "text/plain",
        "text/xml",
        "application/javascript",
        "application/json",
        "application/xml",
        "image/svg+xml"
    };

    /// <summary>
    /// Shared by the app-wide static file middleware and every fallback, so index.html gets the
    /// same headers however it is reached.
    /// </summary>
    public static readonly StaticFileOptions StaticFileOptions = new()
    {
        OnPrepareResponse = responseContext =>
        {
            // Compares the bare file name, so any index.html in any SPA folder is marked no-cache,
            // while hashed bundles keep normal caching.
            if (responseContext?.File?.Name == DefaultFileName)
            {
                responseContext.Context.Response.Headers.Append(HeaderNames.CacheControl, "no-cache");
            }
            // Runs for every served file, not just index.html.
            EnsureCharsetUtf8(responseContext);
        }
    };

    /// <summary>
    /// Catch-all fallback for GET and HEAD only; other methods that match no route get no page. The
    /// marker metadata lets other code tell SPA fallbacks apart.
    /// </summary>
    public static IEndpointConventionBuilder MapFallbackToFileDependingOnPathBase(
        this IEndpointRouteBuilder endpoints,
        string pathBase,
        string pathPrefixForNonPathBaseRequests)
    {
        return endpoints.MapFallback(CreateRequestDelegate(endpoints, pathBase, pathPrefixForNonPathBaseRequests))
            .WithMetadata(
                new HttpMethodMetadata(new[] { HttpMethods.Get, HttpMethods.Head }),
                SpaFallbackEndpointMetadata.Instance);
    }

    private static RequestDelegate CreateRequestDelegate(IEndpointRouteBuilder endpoints, string pathBase, string pathPrefixForNonPathBaseRequests)
    {
        var builder = endpoints.CreateApplicationBuilder();

        builder.Use(next =>
        {
            return context =>
            {
                var currentPathBase = context.Request.PathBase.Value ?? "";
                // The check is a case-insensitive suffix match, so "/nVision" also matches a
                // PathBase such as "/app/nVision". An empty pathBase matches every request.
                if (currentPathBase.EndsWith(pathBase, StringComparison.InvariantCultureIgnoreCase))
                {
                    //client path from browser contains path base, server is used from currentPathBase
                    // we can also use for example Referer header but I not sure it will be also provided
                    // for spa so safer is using path base
                    context.Request.Path = new PathString($"/{DefaultFileName}");
                }
                else
                {
                    // Requests outside the path base get the given SPA's page, e.g. prefix "hd"
                    // rewrites any path to "/hd/index.html".
                    context.Request.Path = new PathString($"/{pathPrefixForNonPathBaseRequests}/{DefaultFileName}");
                }

                // If the endpoint was mapped by an earlier middleware (e.g. routing), then the StaticFiles middleware
                // may get fooled into thinking that it can handle the request.
                // We'll wipe out the endpoint and let the static file middleware take over.
                context.SetEndpoint(null);
                // The rewritten path then reaches the static file middleware built below.
                return next(context);
            };
        });
        // Static file lookup runs after the rewrite, using the shared options so the page gets
        // no-cache and a charset.
        builder.UseStaticFiles(StaticFileOptions);

        return builder.Build();
    }
    /// <summary>
    /// Adds a fallback route to a path in the StaticFileMiddleware's IFileProvider
    /// if no other routes match the current request.
    /// </summary>
    /// <param name="endpoints">The <see cref="IEndpointRouteBuilder"/>.</param>
    /// <param name="spaPath">The name of SPA, that is landing page.</param>
    /// <returns>A <see cref="IEndpointConventionBuilder"/> for endpoint which matches all requests and maps them
    /// to the landing page.</returns>
    public static IEndpointConventionBuilder MapFallbackToSpaWithNoCache(
        this IEndpointRouteBuilder endpoints,
        string spaPath)
    {
        // "nonfile" keeps paths with a file extension out of this fallback, so a missing
        // "/hd/app.js" still returns 404 instead of the HTML page.
        return endpoints.MapFallbackToFile($"/{spaPath}/{{*path:nonfile}}", spaPath + "/" + DefaultFileName, StaticFileOptions)
            .WithMetadata(SpaFallbackEndpointMetadata.Instance);
    }

    public static IEndpointConventionBuilder MapFallbackToDefaultFileNameWithNoCache(
        this IEndpointRouteBuilder endpoints)
    {
        // Single-SPA layout: any unmatched path falls back to index.html at the web root.
        return endpoints.MapFallbackToFile(DefaultFileName, StaticFileOptions)
            .WithMetadata(SpaFallbackEndpointMetadata.Instance);
    }

    public static IEndpointConventionBuilder MapFallbackApiCall(
        this IEndpointRouteBuilder endpoints)
    {
        // Unmatched "/api/..." paths get an empty 404 rather than a SPA page, so API clients never
        // receive HTML.
        return endpoints.MapFallback(
            pattern: "/api/{*path:nonfile}",
            async (HttpContext context) =>
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                await context.Response.CompleteAsync();
            });
    }

    private static void EnsureCharsetUtf8(StaticFileResponseContext? responseContext)
    {
        if (responseContext == null)
        {
            return;
        }

        var contentType = responseContext.Context.Response.ContentType;

        // If no content type is set, skip processing
        if (string.IsNullOrEmpty(contentType))
        {
            return;
        }

        // Check if charset is already present (case-insensitive)
        if (contentType.Contains("charset", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Extract the base MIME type (before any semicolon)
        var mimeType = contentType.Split(';')[0].Trim();

        // Only append charset if it's a text-based MIME type
        if (TextBasedMimeTypes.Contains(mimeType))
        {
            // Appended to the full original value, e.g. "text/css" becomes "text/css;
            // charset=utf-8".
            responseContext.Context.Response.ContentType = contentType + Utf8Charset;
        }
    }
}

/// <summary>
/// Marker type with a single shared instance; only its presence in endpoint metadata matters.
/// </summary>
internal sealed class SpaFallbackEndpointMetadata
{
    private SpaFallbackEndpointMetadata()
    {
    }

    public static readonly SpaFallbackEndpointMetadata Instance = new();
}
