using System.Collections.Generic;
using System.Threading;

namespace Tallarel.nVision.Web.DomainCore.Host
{
    /// <summary>
    /// A host that runs on its own threads: Stop asks it to end and returns the threads the
    /// caller joins before it tears the containers down.
    /// </summary>
    public interface IHostDisposable
    {
        bool IsRunning { get; }

        void Start();

        IEnumerable<Thread> Stop();
    }
}
