// Stand-in for the OWIN HttpListener server that Microsoft.Owin.Hosting starts (not served here):
// turns each HttpListenerContext into a standard OWIN environment, runs the pipeline, and sends
// the response; a WebSocket upgrade accepted through "websocket.Accept" is completed after the
// pipeline returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;
using WebSocketAccept = System.Action<System.Collections.Generic.IDictionary<string, object>, System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>>;

namespace Microsoft.Owin.Hosting
{
    internal sealed class HttpListenerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly CancellationTokenSource _disposing = new CancellationTokenSource();
        private readonly string _basePath;
        private readonly IDictionary<string, object> _capabilities = new Dictionary<string, object>
        {
            { "server.Name", "HttpListener" },
            { "websocket.Version", "1.0" }
        };

        private AppFunc _app;

        public HttpListenerServer(string url)
        {
            var prefix = url.EndsWith("/", StringComparison.Ordinal) ? url : url + "/";
            _listener.Prefixes.Add(prefix);
            // The path of the prefix ("/" for "http://+:80/") is the PathBase of every request.
            var afterHost = prefix.IndexOf('/', prefix.IndexOf("://", StringComparison.Ordinal) + 3);
            _basePath = prefix.Substring(afterHost).TrimEnd('/');
        }

        public void Describe(IDictionary<string, object> properties)
        {
            properties["host.OnAppDisposing"] = _disposing.Token;
            properties["server.Capabilities"] = _capabilities;
        }

        public void Start(AppFunc app)
        {
            _app = app;
            _listener.Start();
            Task.Run(AcceptLoopAsync);
        }

        public void Dispose()
        {
            if (_disposing.IsCancellationRequested)
            {
                return;
            }

            _disposing.Cancel();
            try
            {
                _listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private async Task AcceptLoopAsync()
        {
            while (!_disposing.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (_disposing.IsCancellationRequested)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }

                var _ = Task.Run(() => ProcessAsync(context));
            }
        }

        private async Task ProcessAsync(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var rawPath = request.RawUrl.Split('?')[0];
            var path = Uri.UnescapeDataString(rawPath.StartsWith("/", StringComparison.Ordinal) ? rawPath : request.Url.AbsolutePath);
            var responseHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            var body = new ResponseStream(response);
            IDictionary<string, object> acceptOptions = null;
            Func<IDictionary<string, object>, Task> acceptCallback = null;

            // Here owin.CallCancelled is the server-wide disposal token, so it fires only when the
            // server is disposed, not when a client disconnects as it does in Katana's
            // HttpListener host.
            var env = new Dictionary<string, object>(StringComparer.Ordinal)
            {
                { "owin.Version", "1.0" },
                { "owin.RequestMethod", request.HttpMethod },
                { "owin.RequestScheme", request.Url.Scheme },
                { "owin.RequestProtocol", "HTTP/" + request.ProtocolVersion },
                { "owin.RequestPathBase", _basePath },
                { "owin.RequestPath", path.Substring(Math.Min(_basePath.Length, path.Length)) },
                { "owin.RequestQueryString", request.Url.Query.TrimStart('?') },
                { "owin.RequestHeaders", request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers.GetValues(k), StringComparer.OrdinalIgnoreCase) },
                { "owin.RequestBody", request.InputStream },
                { "owin.CallCancelled", _disposing.Token },
                { "owin.ResponseStatusCode", 200 },
                { "owin.ResponseHeaders", responseHeaders },
                { "owin.ResponseBody", body },
                { "server.RemoteIpAddress", request.RemoteEndPoint?.Address.ToString() },
                { "server.RemotePort", request.RemoteEndPoint?.Port.ToString() },
                { "server.LocalIpAddress", request.LocalEndPoint?.Address.ToString() },
                { "server.LocalPort", request.LocalEndPoint?.Port.ToString() },
                { "server.IsLocal", request.IsLocal },
                { "server.Capabilities", _capabilities },
                { "host.OnAppDisposing", _disposing.Token },
                { typeof(HttpListenerContext).FullName, context }
            };
            body.Environment = env;
            if (MonoWebSocketUpgrade.IsUpgradeRequest(request))
            {
                env["websocket.Accept"] = new WebSocketAccept((options, callback) =>
                {
                    acceptOptions = options;
                    acceptCallback = callback;
                });
            }

            try
            {
                await _app(env);
                if (acceptCallback != null)
                {
                    await RunWebSocketAsync(context, env, acceptOptions, acceptCallback);
                    return;
                }

                body.EnsureHeadersSent();
                response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("HTTP " + request.HttpMethod + " " + request.RawUrl + " failed: " + e);
                try
                {
                    if (!body.HeadersSent)
                    {
                        response.StatusCode = 500;
                        response.ContentLength64 = 0;
                    }

                    response.Close();
                }
                catch (Exception)
                {
                    response.Abort();
                }
            }
        }

        private static void SendHeaders(HttpListenerResponse response, IDictionary<string, object> env, IDictionary<string, string[]> headers)
        {
            response.StatusCode = env.TryGetValue("owin.ResponseStatusCode", out var code) && code is int status ? status : 200;
            if (env.TryGetValue("owin.ResponseReasonPhrase", out var reason) && reason is string phrase && phrase.Length > 0)
            {
                response.StatusDescription = phrase;
            }

            foreach (var header in headers)
            {
                var value = string.Join(",", header.Value);
                switch (header.Key.ToLowerInvariant())
                {
                    case "content-length":
                        response.ContentLength64 = long.Parse(value);
                        break;
                    case "content-type":
                        response.ContentType = value;
                        break;
                    case "transfer-encoding":
                        response.SendChunked = value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0;
                        break;
                    case "keep-alive":
                        break;
                    case "connection":
                        response.KeepAlive = value.IndexOf("close", StringComparison.OrdinalIgnoreCase) < 0;
                        break;
                    default:
                        foreach (var single in header.Value)
                        {
                            response.AppendHeader(header.Key, single);
                        }

                        break;
                }
            }
        }

        private static async Task RunWebSocketAsync(HttpListenerContext context, IDictionary<string, object> env, IDictionary<string, object> options, Func<IDictionary<string, object>, Task> callback)
        {
            var subProtocol = options != null && options.TryGetValue("websocket.SubProtocol", out var p) ? p as string : null;
            var webSocketContext = MonoWebSocketUpgrade.IsMono
                ? await MonoWebSocketUpgrade.AcceptAsync(context, subProtocol)
                : await context.AcceptWebSocketAsync(subProtocol);
            var webSocket = webSocketContext.WebSocket;
            var socketEnv = new Dictionary<string, object>(env, StringComparer.Ordinal)
            {
                [typeof(WebSocketContext).FullName] = webSocketContext,
                ["websocket.Version"] = "1.0",
                ["websocket.CallCancelled"] = env["owin.CallCancelled"],
                ["websocket.SendAsync"] = new Func<ArraySegment<byte>, int, bool, CancellationToken, Task>(
                    (data, type, end, token) => webSocket.SendAsync(data, (WebSocketMessageType)type, end, token)),
                ["websocket.ReceiveAsync"] = new Func<ArraySegment<byte>, CancellationToken, Task<Tuple<int, bool, int>>>(
                    async (buffer, token) =>
                    {
                        var result = await webSocket.ReceiveAsync(buffer, token);
                        return Tuple.Create((int)result.MessageType, result.EndOfMessage, result.Count);
                    }),
                ["websocket.CloseAsync"] = new Func<int, string, CancellationToken, Task>(
                    (status, description, token) => webSocket.CloseOutputAsync((WebSocketCloseStatus)status, description, token))
            };
            try
            {
                await callback(socketEnv);
            }
            finally
            {
                if (webSocketContext is IDisposable disposable)
                {
                    disposable.Dispose();
                }
                else
                {
                    webSocket.Dispose();
                }
            }
        }

        /// <summary>The response body: the status and headers go out before the first byte.</summary>
        private sealed class ResponseStream : Stream
        {
            private readonly HttpListenerResponse _response;
            private readonly Stream _inner;

            public ResponseStream(HttpListenerResponse response)
            {
                _response = response;
                _inner = response.OutputStream;
            }

            public IDictionary<string, object> Environment { get; set; }

            public bool HeadersSent { get; private set; }

            public void EnsureHeadersSent()
            {
                if (!HeadersSent)
                {
                    HeadersSent = true;
                    SendHeaders(_response, Environment, (IDictionary<string, string[]>)Environment["owin.ResponseHeaders"]);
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

            public override void Flush()
            {
                EnsureHeadersSent();
                _inner.Flush();
            }

            public override Task FlushAsync(CancellationToken cancellationToken)
            {
                EnsureHeadersSent();
                return _inner.FlushAsync(cancellationToken);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                EnsureHeadersSent();
                _inner.Write(buffer, offset, count);
            }

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                EnsureHeadersSent();
                return _inner.WriteAsync(buffer, offset, count, cancellationToken);
            }

            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}
