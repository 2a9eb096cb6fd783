using System;
using System.Security.Cryptography.X509Certificates;

namespace Tallarel.Courier.Transports
{
    /// <summary>
    /// The listening end of a transport; each accepted connection is announced once, and its own
    /// Disconnected event tells when it ends.
    /// </summary>
    public interface ITransportServer : IDisposable
    {
        event EventHandler<NewConnectionEventArgs> NewConnection;

        void Listen(X509Certificate2 certificate = null);
    }
}
