// Stand-in for SqueezeMe (not served here): UseCompression gzips the responses whose content type
// is one of the given ones, when the request accepts gzip. The choice is made on the first write,
// once the content type is known, so streamed responses stay streamed.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Owin;
using Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace SqueezeMe
{
    public static class CompressionExtensions
    {
        public static IAppBuilder UseCompression(this IAppBuilder app, string[] contentTypes)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                var acceptEncoding = context.Request.Headers["Accept-Encoding"] ?? string.Empty;
                if (acceptEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    await next(env);
                    return;
                }

                var body = context.Response.Body;
                using (var compressing = new CompressingStream(body, context.Response, contentTypes))
                {
                    context.Response.Body = compressing;
                    try
                    {
                        await next(env);
                    }
                    finally
                    {
                        context.Response.Body = body;
                    }
                }
            }));
        }

        private sealed class CompressingStream : Stream
        {
            private readonly Stream _inner;
            private readonly IOwinResponse _response;
            private readonly string[] _contentTypes;
            private Stream _target;

            public CompressingStream(Stream inner, IOwinResponse response, string[] contentTypes)
            {
                _inner = inner;
                _response = response;
                _contentTypes = contentTypes;
            }

            private Stream Target
            {
                get
                {
                    if (_target == null)
                    {
                        var contentType = (_response.ContentType ?? string.Empty).Split(';')[0].Trim();
                        if (_response.Headers["Content-Encoding"] == null
                            && _contentTypes.Any(t => string.Equals(t, contentType, StringComparison.OrdinalIgnoreCase)))
                        {
                            _response.Headers.Remove("Content-Length");
                            _response.Headers["Content-Encoding"] = "gzip";
                            _response.Headers.AppendValues("Vary", "Accept-Encoding");
                            _target = new GZipStream(_inner, CompressionLevel.Fastest, true);
                        }
                        else
                        {
                            _target = _inner;
                        }
                    }

                    return _target;
                }
            }

            public override bool CanRead => false;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            public override long Length => throw new NotSupportedException();

            public override long Position
            {
                get => throw new NotSupportedException();
                set => throw new NotSupportedException();
            }

            public override void Flush() => Target.Flush();

            public override Task FlushAsync(CancellationToken cancellationToken) => Target.FlushAsync(cancellationToken);

            public override void Write(byte[] buffer, int offset, int count) => Target.Write(buffer, offset, count);

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => Target.WriteAsync(buffer, offset, count, cancellationToken);

            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                // Ends the gzip stream; the response body itself stays open for the server.
                if (disposing && _target != null && _target != _inner)
                {
                    _target.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
