/*
 * Declares a server that listens with an optional X509 certificate, exposes its connected clients,
 * reports whether it is disposed, and raises events as clients connect or disconnect.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.Courier
{
    public interface IServer : IHostDisposable
    {
        bool IsDisposed { get; }

        IEnumerable<RemoteClient> Clients { get; }

        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

        event EventHandler<NewClientConnectedEventArgs> NewClientConnected;

        void Listen(X509Certificate2 certificate = null);
    }
}
