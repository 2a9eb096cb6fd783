/*
 * Declares the client side of a connection: connecting, closing, reporting state and version,
 * signalling disconnection, and fetching a typed remote module.
 */
using System;

namespace Tallarel.Courier
{
    public interface IClient : IDisposable
    {
        string ClientType { get; }

        string ClientVersion { get; }

        ConnectionState State { get; }

        event EventHandler Disconnected;

        void Close();

        void Connect();

        T RemoteModule<T>() where T : class;
    }
}
