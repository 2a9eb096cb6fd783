/*
 * Adds a fixed set of browser security headers to each response that passes through. The headers
 * are registered before the rest of the pipeline runs, but they are written only when the response
 * starts. Program adds this middleware only in production.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.WebApi.Middlewares
{
    internal class SecurityHeadersMiddleware
    {
        private readonly RequestDelegate _next;

        public SecurityHeadersMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            // The callback must be registered before _next is called, because headers cannot
            // change once sent. It runs after downstream code has set its headers, so these values
            // replace any headers with the same names.
            context.Response.OnStarting(() =>
            {
                var headers = context.Response.Headers;

                // Strict-Transport-Security (HSTS) - tylko dla HTTPS
                if (context.Request.IsHttps)
                {
                    // 31536000 seconds is 365 days. This header is set only on HTTPS requests.
                    headers["Strict-Transport-Security"] = "max-age=31536000; includeSubDomains";
                }

                // X-Content-Type-Options - zapobiega MIME type sniffing
                headers["X-Content-Type-Options"] = "nosniff";

                // X-Frame-Options - zapobiega clickjacking
                headers["X-Frame-Options"] = "DENY";

                // Referrer-Policy - kontroluje referer
                headers["Referrer-Policy"] = "strict-origin-when-cross-origin";

                // Content-Security-Policy - ogranicza źródła skryptów, stylów itd.
                headers["Content-Security-Policy"] =
                    "default-src 'self'; " +
                    "script-src 'self' 'unsafe-eval' 'unsafe-inline' blob: " +
                    "http://localhost:* https://localhost:* http://127.0.0.1:* https://127.0.0.1:*; " +
                    "style-src 'self' 'unsafe-inline' blob:; " +
                    "img-src 'self' data: https: http: blob:; " +
                    "font-src 'self' data: blob:; " +
                    "connect-src 'self' ws: wss: http://localhost:* https://localhost:* http://127.0.0.1:* https://127.0.0.1:*; " +
                    "worker-src 'self' blob:; " +
                    "child-src 'self' blob:; " +
                    "object-src 'none'; " +
                    "frame-ancestors 'none'; " +
                    "base-uri 'self'; " +
                    "form-action 'self'";

                // The callback does no async work, so it returns a completed task.
                return Task.CompletedTask;
            });

            await _next(context);
        }
    }
}
