/*
 * Declares a connection that tracks its state and the times of its last send and receive, can be
 * closed, and calls a named remote method with a parameter list; the generic form adds a handshake
 * event with its own argument type.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Courier.Internals.Connections
{
    public interface IConnection
    {
        ConnectionState State { get; }

        DateTime LastReceive { get; }

        DateTime LastSend { get; }

        event EventHandler Disconnected;

        void Close();

        object Call(string method, IEnumerable<object> parameters);
    }
}

namespace Tallarel.Courier.Internals.Connections
{
    public interface IConnection<THandshakedEventArgs> : IConnection
    {
        event EventHandler<THandshakedEventArgs> Handshaked;
    }
}
