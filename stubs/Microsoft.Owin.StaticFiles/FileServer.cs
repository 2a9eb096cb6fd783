// Stand-in for Microsoft.Owin.StaticFiles' file server (not served here): UseFileServer answers
// GET and HEAD with the files of a file system below RequestPath, and a folder with its default
// file; what it has no file for goes on down the pipeline.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;
using Microsoft.Owin.StaticFiles.ContentTypes;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.StaticFiles
{
    public class StaticFileOptions
    {
        public IContentTypeProvider ContentTypeProvider { get; set; } = new FileExtensionContentTypeProvider();
    }

    public class FileServerOptions
    {
        public PathString RequestPath { get; set; } = PathString.Empty;

        public IFileSystem FileSystem { get; set; }

        public StaticFileOptions StaticFileOptions { get; } = new StaticFileOptions();
    }
}

namespace Owin
{
    public static class FileServerExtensions
    {
        private static readonly string[] DefaultFileNames = { "default.htm", "default.html", "index.htm", "index.html" };

        public static IAppBuilder UseFileServer(this IAppBuilder app, FileServerOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => env => ServeAsync(new OwinContext(env), options) ?? next(env)));
        }

        /// <summary>Null when there is nothing to serve here.</summary>
        private static Task ServeAsync(IOwinContext context, FileServerOptions options)
        {
            var request = context.Request;
            if ((request.Method != "GET" && request.Method != "HEAD")
                || !request.Path.StartsWithSegments(options.RequestPath, out var subpath)
                || !options.FileSystem.TryGetFileInfo(subpath.Value, out var file))
            {
                return null;
            }

            if (file.IsDirectory)
            {
                if (!(subpath.Value ?? string.Empty).EndsWith("/", StringComparison.Ordinal))
                {
                    // A folder is served under its name with a closing "/", so relative links work.
                    context.Response.StatusCode = 301;
                    context.Response.Headers["Location"] = request.PathBase + request.Path + "/" + request.QueryString;
                    return Task.FromResult(0);
                }

                file = null;
                foreach (var name in DefaultFileNames)
                {
                    if (options.FileSystem.TryGetFileInfo(subpath.Value + name, out var candidate) && !candidate.IsDirectory)
                    {
                        file = candidate;
                        break;
                    }
                }

                if (file == null)
                {
                    return null;
                }
            }

            if (!options.StaticFileOptions.ContentTypeProvider.TryGetContentType(file.Name, out var contentType))
            {
                return null;
            }

            return SendAsync(context, file, contentType);
        }

        private static async Task SendAsync(IOwinContext context, IFileInfo file, string contentType)
        {
            var response = context.Response;
            response.ContentType = contentType;
            response.ContentLength = file.Length;
            // Katana's static file middleware also sends an ETag and answers If-Modified-Since,
            // If-None-Match and Range requests with 304 or 206; this stub sends the whole file
            // every time.
            response.Headers["Last-Modified"] = file.LastModified.ToString("r", CultureInfo.InvariantCulture);
            if (context.Request.Method == "HEAD")
            {
                return;
            }

            using (var stream = file.CreateReadStream())
            {
                await stream.CopyToAsync(response.Body, 64 * 1024, context.Request.CallCancelled);
            }
        }
    }
}
