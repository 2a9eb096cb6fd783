/*
 * Lists the services that event-bus code needs from its host: handler registrations, scopes,
 * persistence contexts, handler resolution by type, exception logging and per-group queries.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using System.Linq;

namespace Tallarel.Core.Infra.EventBus
{
	public interface IBootstrapper<THandlerEvent, THandlerGroup>
		where THandlerEvent : HandlerEvent<THandlerGroup>
		where THandlerGroup : Enum
	{
		IEnumerable<HandlerRegistration<THandlerGroup>> HandlersRegistrations { get; }

		IDisposable BeginScope();
		IEventsPersistenceContext<THandlerEvent, THandlerGroup> CreateEventsPersistenceContext();
		void LogException(Exception ex);
		object ResolveHandler(Type handlerType);
		/// <summary>
		/// Builds the query of pending handler events for one group against the context it is
		/// given.
		/// </summary>
		IQueryable<THandlerEvent> GetHandlerQuery(IEventsPersistenceContext<THandlerEvent, THandlerGroup> context, THandlerGroup group);
	}
}
