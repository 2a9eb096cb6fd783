/*
 * Abstract base for task-run hosts; each subclass supplies IsRunning, Start and the tasks Stop
 * returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.DomainCore.Host
{
    public abstract class TaskHostDisposable : ITaskHostDisposable
    {
        public abstract bool IsRunning { get; }

        public abstract void Start();

        public abstract IEnumerable<Task> Stop();
    }
}
