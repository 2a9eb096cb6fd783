/*
 * A minimal SignalR client over ClientWebSocket: Connect opens the connect URL for the named hubs
 * and checks the init frame, Invoke sends one hub call and takes the next frame as its reply, and
 * Receive reassembles one whole text message into JSON. Invoke matches the reply by id, so an
 * event frame arriving before the reply fails the test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Owin;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>A WebSocket client of the service's /signalr endpoint, as a browser connects to it.</summary>
    internal sealed class SignalRClient : IDisposable
    {
        private readonly ClientWebSocket _socket = new ClientWebSocket();
        /// <summary>
        /// Call ids start at 0 and rise by one with each Invoke on this client.
        /// </summary>
        private int _invocationId;

        /// <summary>Connects to the hubs and waits for the server's init message.</summary>
        public static async Task<SignalRClient> Connect(string address, string query, params string[] hubs)
        {
            var client = new SignalRClient();
            var connectionData = new JArray();
            foreach (var hub in hubs)
            {
                // Hub names are sent lowercased, so nameof(SignalRHubSt) goes out as signalrhubst.
                connectionData.Add(new JObject { ["name"] = hub.ToLowerInvariant() });
            }

            // The caller's query is appended unescaped, so it must already be encoded pairs such
            // as authenticationToken=token&smartTime=true.
            var uri = $"ws://{address}/signalr/connect?transport=webSockets&connectionData={Uri.EscapeDataString(connectionData.ToString())}&{query}";
            await client._socket.ConnectAsync(new Uri(uri), Timeout()).ConfigureAwait(false);
            var init = await client.Receive().ConfigureAwait(false);
            // The first frame must carry S = 1, the init message; anything else fails the connect.
            Assert.Equal(1, (int)init["S"]);
            return client;
        }

        public async Task<JObject> Invoke(string hub, string method, params object[] args)
        {
            var id = (_invocationId++).ToString();
            var call = new JObject { ["H"] = hub, ["M"] = method, ["A"] = JArray.FromObject(args), ["I"] = id };
            await _socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(call.ToString())), WebSocketMessageType.Text, true, Timeout()).ConfigureAwait(false);
            var answer = await Receive().ConfigureAwait(false);
            Assert.Equal(id, (string)answer["I"]);
            return answer;
        }

        public async Task<JObject> Receive(int milliseconds = 10000)
        {
            var buffer = new byte[8192];
            using (var message = new MemoryStream())
            {
                WebSocketReceiveResult result;
                do
                {
                    // Each fragment read gets its own timeout, so the limit applies per read, not
                    // to the whole message.
                    result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), Timeout(milliseconds)).ConfigureAwait(false);
                    message.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage);

                // Bytes are decoded only after all fragments are joined, so a character split
                // across two 8192-byte reads still decodes.
                return JObject.Parse(Encoding.UTF8.GetString(message.ToArray()));
            }
        }

        public Task Close() => _socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, Timeout());

        public void Dispose() => _socket.Dispose();

        private static CancellationToken Timeout(int milliseconds = 10000) => new CancellationTokenSource(milliseconds).Token;
    }
}
