// Stand-in for Microsoft.Owin.StaticFiles' content types (not served here): the content type of a
// file by its extension. ".json" is not among the defaults; the service adds it itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Owin.StaticFiles.ContentTypes
{
    public interface IContentTypeProvider
    {
        bool TryGetContentType(string subpath, out string contentType);
    }

    public class FileExtensionContentTypeProvider : IContentTypeProvider
    {
        /// <summary>
        /// Katana's provider maps hundreds of extensions; this stub maps only these, so any other
        /// extension gets no content type.
        /// </summary>
        public IDictionary<string, string> Mappings { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".htm", "text/html" },
            { ".html", "text/html" },
            { ".css", "text/css" },
            { ".js", "application/javascript" },
            { ".map", "text/plain" },
            { ".txt", "text/plain" },
            { ".csv", "text/csv" },
            { ".xml", "text/xml" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" },
            { ".bmp", "image/bmp" },
            { ".svg", "image/svg+xml" },
            { ".ico", "image/x-icon" },
            { ".webp", "image/webp" },
            { ".woff", "application/font-woff" },
            { ".woff2", "font/woff2" },
            { ".ttf", "application/octet-stream" },
            { ".otf", "font/otf" },
            { ".eot", "application/vnd.ms-fontobject" },
            { ".pdf", "application/pdf" },
            { ".zip", "application/x-zip-compressed" },
            { ".mp3", "audio/mpeg" },
            { ".wav", "audio/wav" },
            { ".mp4", "video/mp4" },
            { ".wasm", "application/wasm" }
        };

        public bool TryGetContentType(string subpath, out string contentType)
        {
            return Mappings.TryGetValue(Path.GetExtension(subpath) ?? string.Empty, out contentType);
        }
    }
}
