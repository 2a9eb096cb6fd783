using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>The HTTP host's own routes beside the modules: the front end's files and the VNC WebSocket proxy.</summary>
    [Collection("service")]
    public class HttpHostTests
    {
        private readonly StartedService _service;

        public HttpHostTests(StartedService service) => _service = service;

        [Fact]
        public void StaticFiles_TheHelpdeskFrontEndIsServedAtTheRoot_AndAMissingFileIsNotFound()
        {
            var name = Guid.NewGuid().ToString("N") + ".json";
            File.WriteAllText(Path.Combine(_service.StaticContent, "hd", name), "{\"front\":\"end\"}");
            using (var http = new HttpClient { BaseAddress = new Uri(new Uri(_service.ApiAddress), "/") })
            {
                var response = http.GetAsync(name).Result;
                Assert.Equal("{\"front\":\"end\"}", response.Content.ReadAsStringAsync().Result);
                Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync("missing-" + name).Result.StatusCode);
            }
        }

        /// <summary>
        /// A WebSocket to /nVision/ws/... is relayed both ways to the same path on the nVisionDotNet
        /// server (NVisionDotNetServerHost, the Web API), which hands it on to the test's listener.
        /// </summary>
        [Fact]
        public void VncProxy_RelaysAWebSocketToTheNVisionDotNetServer_BothWays()
        {
            var target = new TcpListener(IPAddress.Loopback, _service.VncPort);
            target.Start();
            var relayed = Task.Run(() => Answer(target));
            try
            {
                using (var client = new ClientWebSocket())
                {
                    client.ConnectAsync(new UriBuilder(_service.ApiAddress) { Scheme = "ws", Path = "nVision/ws/session", Query = "id=7" }.Uri, CancellationToken.None).Wait();
                    client.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes("frame")), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
                    var buffer = new byte[1024];
                    var received = client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                    Assert.Equal("/ws/session?id=7 frame", Encoding.UTF8.GetString(buffer, 0, received.Count));
                }

                Assert.True(relayed.Wait(10000));
            }
            finally
            {
                target.Stop();
            }
        }

        /// <summary>
        /// The target's side, on the bare connection: accepts the upgrade and answers the first
        /// message with its request path and that message; ends when the relay sends on or ends.
        /// </summary>
        private static void Answer(TcpListener target)
        {
            using (var connection = target.AcceptTcpClient())
            {
                var stream = connection.GetStream();
                var request = new StreamReader(stream, Encoding.ASCII);
                var path = request.ReadLine().Split(' ')[1];
                string line, key = null;
                while ((line = request.ReadLine()) != "")
                {
                    if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
                }

                var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                Write(stream, Encoding.ASCII.GetBytes($"HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: {accept}\r\n\r\n"));
                var answer = Encoding.UTF8.GetBytes(path + " " + Encoding.UTF8.GetString(ReadFrame(stream)));
                Write(stream, new byte[] { 0x81, (byte)answer.Length }.Concat(answer).ToArray());
                stream.ReadByte();
            }
        }

        /// <summary>A short masked frame, as a client sends it: its payload unmasked.</summary>
        private static byte[] ReadFrame(Stream stream)
        {
            var head = Read(stream, 6);
            var payload = Read(stream, head[1] & 0x7F);
            return payload.Select((b, i) => (byte)(b ^ head[2 + i % 4])).ToArray();
        }

        private static byte[] Read(Stream stream, int count)
        {
            var bytes = new byte[count];
            for (int read = 0, last = -1; read < count && last != 0; read += last) last = stream.Read(bytes, read, count - read);
            return bytes;
        }

        private static void Write(Stream stream, byte[] bytes) => stream.Write(bytes, 0, bytes.Length);
    }
}
