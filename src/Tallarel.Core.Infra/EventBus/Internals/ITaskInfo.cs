/*
 * Controls a worker whose Wait runs as a Task, with a timeout in milliseconds and cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.EventBus.Internals
{
	internal interface ITaskInfo
	{
		void Signal();

		bool IsRunning { get; }

		Task Wait(int waitTimeoutMs, CancellationToken cancellationToken);
	}
}
