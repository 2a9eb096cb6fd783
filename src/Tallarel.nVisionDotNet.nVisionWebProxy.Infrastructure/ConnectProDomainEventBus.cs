/*
 * Serializes a domain event and keeps it only when it belongs to the Helpdesk module, adding it to
 * the Helpdesk bus-event set without saving. The first Helpdesk event in each bus instance
 * attaches a handler to the unit of work's SavedChanges event. That handler signals Helpdesk
 * processing, so the signal is raised only after the caller saves.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure;

[ExcludeFromCodeCoverage]
internal sealed class ConnectProDomainEventBus(IDomainEventSerializer domainEventSerializer,
	Abstractions.Persistence.IEventsPersistenceContext eventsPersistenceContext,
	[FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork,
	IEventBusSignal eventBusSignal) : Abstractions.INVisionWebDomainEventBus
{
	private readonly HashSet<NVisionWebModule> _signaledModules = [];

	public void Trigger<TNVisionWebDomainEvent>(TNVisionWebDomainEvent domainEvent)
		where TNVisionWebDomainEvent : class, Abstractions.INVisionWebDomainEvent
	{

		var serializeResult = domainEventSerializer.Serialize(domainEvent);
		if (serializeResult.Module != NVisionWebModule.Helpdesk) return;
		// The duration is fixed at zero because this bus does not time serialization.
		var busEvent = new Abstractions.Models.BusEvent(DateTime.UtcNow, serializeResult.Payload, serializeResult.NVisionFullTypeName, TimeSpan.Zero);

		eventsPersistenceContext.HelpdeskBusEvents.Add(busEvent);

		// HashSet.Add returns false for a module already recorded, so repeated Helpdesk events in
		// one instance attach only one SavedChanges handler.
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
