// Stand-in for Owin.WebSocket's WebSocketConnection (not served here): one accepted WebSocket,
// with hooks to authenticate the upgrade request, react to whole messages and to the close, and
// to send text and binary frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Owin.WebSocket
{
    public abstract class WebSocketConnection
    {
        private readonly CancellationTokenSource _abort = new CancellationTokenSource();
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private System.Net.WebSockets.WebSocket _webSocket;

        protected WebSocketConnection(int maxMessageSize = 64 * 1024)
        {
            MaxMessageSize = maxMessageSize;
        }

        /// <summary>The largest message that is received whole; a longer one closes the
        /// connection with MessageTooBig.</summary>
        public int MaxMessageSize { get; }

        /// <summary>The context of the upgrade request.</summary>
        public IOwinContext Context { get; internal set; }

        /// <summary>False refuses the upgrade with 401.</summary>
        public virtual Task<bool> AuthenticateRequestAsync(IOwinRequest request) => Task.FromResult(true);

        public virtual void OnOpen()
        {
        }

        public virtual Task OnMessageReceived(ArraySegment<byte> message, WebSocketMessageType type) => Task.FromResult(0);

        public virtual Task OnCloseAsync(WebSocketCloseStatus? closeStatus, string closeStatusDescription) => Task.FromResult(0);

        public Task SendText(ArraySegment<byte> message, bool endOfMessage) => SendAsync(message, WebSocketMessageType.Text, endOfMessage);

        public Task SendBinary(ArraySegment<byte> message, bool endOfMessage) => SendAsync(message, WebSocketMessageType.Binary, endOfMessage);

        /// <summary>Ends the receive loop at once; OnCloseAsync still runs.</summary>
        public void Abort() => _abort.Cancel();

        private async Task SendAsync(ArraySegment<byte> message, WebSocketMessageType type, bool endOfMessage)
        {
            // A WebSocket takes one send at a time.
            await _sendLock.WaitAsync(_abort.Token);
            try
            {
                await _webSocket.SendAsync(message, type, endOfMessage, _abort.Token);
            }
            finally
            {
                _sendLock.Release();
            }
        }

        internal async Task RunAsync(IDictionary<string, object> socketEnvironment)
        {
            _webSocket = ((WebSocketContext)socketEnvironment[typeof(WebSocketContext).FullName]).WebSocket;
            WebSocketCloseStatus? closeStatus = null;
            string closeDescription = null;
            OnOpen();
            try
            {
                var buffer = new byte[MaxMessageSize];
                var received = 0;
                while (!_abort.IsCancellationRequested)
                {
                    if (received == buffer.Length)
                    {
                        closeStatus = WebSocketCloseStatus.MessageTooBig;
                        await _webSocket.CloseAsync(closeStatus.Value, "Message too big", CancellationToken.None);
                        break;
                    }

                    var result = await _webSocket.ReceiveAsync(new ArraySegment<byte>(buffer, received, buffer.Length - received), _abort.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        closeStatus = result.CloseStatus;
                        closeDescription = result.CloseStatusDescription;
                        await _webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, closeDescription, CancellationToken.None);
                        break;
                    }

                    received += result.Count;
                    if (result.EndOfMessage)
                    {
                        var message = new ArraySegment<byte>(buffer, 0, received);
                        received = 0;
                        await OnMessageReceived(message, result.MessageType);
                    }
                }
            }
            catch (Exception e) when (e is OperationCanceledException || e is WebSocketException || e is IOException)
            {
                // The peer went away or the connection was aborted: the close below still runs.
            }
            finally
            {
                await OnCloseAsync(closeStatus, closeDescription);
            }
        }
    }
}
