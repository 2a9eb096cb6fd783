// Stand-in for Fleck's IWebSocketConnection: one accepted WebSocket connection, with only the
// members the Courier Fleck transport calls.
using System;
using System.Threading.Tasks;

namespace Fleck
{
    public interface IWebSocketConnection
    {
        Action<string> OnMessage { get; set; }

        Action OnClose { get; set; }

        Action<Exception> OnError { get; set; }

        /// <summary>
        /// Sends a text message; the task ends when it has been written, and fails when it could not be.
        /// </summary>
        Task Send(string message);

        void Close();
    }
}
