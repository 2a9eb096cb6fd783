/*
 * Abstract base for thread-run hosts; each subclass supplies IsRunning, Start and the threads Stop
 * returns.
 */
using System.Collections.Generic;
using System.Threading;

namespace Tallarel.nVision.Web.DomainCore.Host
{
    public abstract class HostDisposable : IHostDisposable
    {
        public abstract bool IsRunning { get; }

        public abstract void Start();

        public abstract IEnumerable<Thread> Stop();
    }
}
