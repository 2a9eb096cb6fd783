/*
 * Wakes a module's event processor by setting a named system-wide wait handle. The handle is
 * opened on first use and cached per module.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.AccessControl;
using System.Threading;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;

[ExcludeFromCodeCoverage]
internal sealed class EventBusSignal : IEventBusSignal, IDisposable
{
	private readonly IDictionary<NVisionWebModule, EventWaitHandle> _eventWaitHandles = new Dictionary<NVisionWebModule, EventWaitHandle>();

	public void StartEventProcessing(NVisionWebModule module)
	{
		if (_eventWaitHandles.TryGetValue(module, out var eventWaitHandle))
		{
			eventWaitHandle.Set();
		}
		else if (EventWaitHandle.TryOpenExisting($"Global\\Tallarel.nVision.Web.{module}.EventBusSemaphore", out eventWaitHandle))
		{
			eventWaitHandle.Set();

			_eventWaitHandles[module] = eventWaitHandle;
		}
	}

	public void Dispose()
	{
		// This releases each handle opened by StartEventProcessing.
		foreach (var eventWaitHandle in _eventWaitHandles.Values)
		{
			eventWaitHandle.Dispose();
		}

		_eventWaitHandles.Clear();
	}
}
