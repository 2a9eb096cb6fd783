// Part of the stand-in for the OWIN HttpListener server (not served here): Mono's HttpListener
// neither detects nor accepts WebSocket upgrades, so the upgrade is answered on the listener's own
// connection, and Mono's managed WebSocket (WebSocket.CreateFromStream, public in Mono's System
// but absent from the .NET Framework reference assemblies) runs the protocol on it.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.Owin.Hosting
{
    internal static class MonoWebSocketUpgrade
    {
        public static bool IsMono { get; } = Type.GetType("Mono.Runtime") != null;

        public static bool IsUpgradeRequest(HttpListenerRequest request)
        {
            return request.IsWebSocketRequest
                || (request.HttpMethod == "GET"
                    && (request.Headers["Connection"] ?? string.Empty).IndexOf("upgrade", StringComparison.OrdinalIgnoreCase) >= 0
                    && string.Equals(request.Headers["Upgrade"], "websocket", StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(request.Headers["Sec-WebSocket-Key"]));
        }

        public static async Task<WebSocketContext> AcceptAsync(HttpListenerContext context, string subProtocol)
        {
            var connection = typeof(HttpListenerContext).GetProperty("Connection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context);
            var stream = (Stream)connection.GetType().GetField("stream", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(connection);
            string accept;
            using (var sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(context.Request.Headers["Sec-WebSocket-Key"].Trim() + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            }

            // HttpListenerContext.AcceptWebSocketAsync on the .NET Framework throws when
            // subProtocol is not among those the client asked for; this stub writes whatever
            // subProtocol it is given into the handshake.
            var handshake = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n"
                + (subProtocol != null ? "Sec-WebSocket-Protocol: " + subProtocol + "\r\n" : string.Empty) + "\r\n";
            var bytes = Encoding.ASCII.GetBytes(handshake);
            await stream.WriteAsync(bytes, 0, bytes.Length);
            await stream.FlushAsync();
            var createFromStream = typeof(WebSocket).GetMethod("CreateFromStream", new[] { typeof(Stream), typeof(bool), typeof(string), typeof(TimeSpan) });
            var webSocket = (WebSocket)createFromStream.Invoke(null, new object[] { stream, true, subProtocol, TimeSpan.FromSeconds(30) });
            return new ListenerWebSocketContext(context, webSocket, () =>
                connection.GetType().GetMethod("Close", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null).Invoke(connection, new object[] { true }));
        }

        /// <summary>The accepted socket with the upgrade request that asked for it.</summary>
        internal sealed class ListenerWebSocketContext : WebSocketContext, IDisposable
        {
            private readonly HttpListenerContext _context;
            private readonly Action _closeConnection;

            public ListenerWebSocketContext(HttpListenerContext context, WebSocket webSocket, Action closeConnection)
            {
                _context = context;
                WebSocket = webSocket;
                _closeConnection = closeConnection;
            }

            public override CookieCollection CookieCollection => _context.Request.Cookies;

            public override NameValueCollection Headers => _context.Request.Headers;

            public override bool IsAuthenticated => _context.Request.IsAuthenticated;

            public override bool IsLocal => _context.Request.IsLocal;

            public override bool IsSecureConnection => _context.Request.IsSecureConnection;

            public override string Origin => _context.Request.Headers["Origin"];

            public override Uri RequestUri => _context.Request.Url;

            public override string SecWebSocketKey => _context.Request.Headers["Sec-WebSocket-Key"];

            public override System.Collections.Generic.IEnumerable<string> SecWebSocketProtocols =>
                (_context.Request.Headers["Sec-WebSocket-Protocol"] ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0);

            public override string SecWebSocketVersion => _context.Request.Headers["Sec-WebSocket-Version"];

            public override IPrincipal User => _context.User;

            public override WebSocket WebSocket { get; }

            public void Dispose()
            {
                WebSocket.Dispose();
                _closeConnection();
            }
        }
    }
}
