/*
 * Registers the event bus, the cross-process signal, the serializer and the persistence context
 * for the web proxy, and returns the same collection for chaining.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Persistence;
using Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Extensions.DependencyInjection;

[ExcludeFromCodeCoverage]
public static class ServiceCollectionExtensions
{
	public static IServiceCollection AddNVisionWebProxyInfrastructureServices(this IServiceCollection services)
	{
		// Both bus classes are offered for the one interface through AddScopedConditional, which
		// makes the choice between them.
		services.AddScopedConditional<INVisionWebDomainEventBus,
			NVisionWebDomainEventBus,
			ConnectProDomainEventBus>();
		// A singleton keeps the cached wait handles shared across scopes, and the container
		// disposes it with them.
		services.AddSingleton<IEventBusSignal, EventBusSignal>();
		services.AddTransient<IDomainEventSerializer, DomainEventSerializer>();
		// Events added through this interface land in the InteroperabilityDbContext instance of
		// the current scope.
		services.AddScoped<IEventsPersistenceContext>(provider => provider.GetRequiredService<InteroperabilityDbContext>());

		return services;
	}
}
