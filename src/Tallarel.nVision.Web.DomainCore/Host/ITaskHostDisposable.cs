using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.DomainCore.Host
{
    /// <summary>
    /// A host that runs as tasks: Stop asks it to end and returns the tasks the caller waits for.
    /// </summary>
    public interface ITaskHostDisposable
    {
        bool IsRunning { get; }

        void Start();

        IEnumerable<Task> Stop();
    }
}
