/*
 * Serializes each event, timing the serialization, and adds it to the bus-event set of its module.
 * Helpdesk and SmartTime events are dropped when host settings do not enable those modules;
 * AdminCenter events are always kept. Nothing is saved here. The first stored event of each module
 * attaches one handler to the unit of work's SavedChanges event, and that handler signals the
 * module's processor after the caller saves.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Models;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Persistence;
using Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure;

internal sealed class NVisionWebDomainEventBus(IDomainEventSerializer domainEventSerializer,
	IEventsPersistenceContext eventsPersistenceContext,
	[FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork,
	IEventBusSignal eventBusSignal,
	IOptions<HostSettings> hostSettings) : INVisionWebDomainEventBus
{
	private readonly HashSet<NVisionWebModule> _signaledModules = [];

	public void Trigger<TNVisionWebDomainEvent>(TNVisionWebDomainEvent domainEvent)
		where TNVisionWebDomainEvent : class, INVisionWebDomainEvent
	{
		// Only serialization is timed, and the elapsed time is stored as the bus event's duration.
		var sw = new Stopwatch();
		sw.Start();
		var serializeResult = domainEventSerializer.Serialize(domainEvent);
		sw.Stop();

		var busEvent = new BusEvent(DateTime.UtcNow, serializeResult.Payload, serializeResult.NVisionFullTypeName, sw.Elapsed);

		switch (serializeResult.Module)
		{
			case NVisionWebModule.AdminCenter:
				{
					eventsPersistenceContext.AdminCenterBusEvents.Add(busEvent);

					break;
				}
			case NVisionWebModule.Helpdesk:
				{
					// Returning here also skips the signal registration below, so a disabled
					// module neither stores events nor gets signaled.
					if (!hostSettings.Value.NVisionModules.HasFlag(NVisionModules.Helpdesk)) return;
					
					eventsPersistenceContext.HelpdeskBusEvents.Add(busEvent);

					break;
				}
			case NVisionWebModule.SmartTime:
				{
					if (!hostSettings.Value.NVisionModules.HasFlag(NVisionModules.SmartTime)) return;

					eventsPersistenceContext.SmartTimeBusEvents.Add(busEvent);

					break;
				}
		}

		// Two Helpdesk events and one SmartTime event in one instance attach two handlers, one per
		// module.
		if (_signaledModules.Add(serializeResult.Module))
		{
			unitOfWork.SavedChanges += async _ =>
			{
				eventBusSignal.StartEventProcessing(serializeResult.Module);

				await ValueTask.CompletedTask;
			};
		}
	}
}
