/*
 * Thread-based counterpart of ITaskInfo that carries its handler Group, and whose Wait returns no
 * Task.
 */
using System.Threading;

namespace Tallarel.Core.Infra.EventBus.Internals
{
	internal interface IThreadInfo
	{
		object Group { get; }
		bool IsRunning { get; }

		void Signal();

		void Wait(int waitTimeoutMs, CancellationToken cancellationToken);
	}
}
