/*
 * Hands out a MediatorScope that owns a new dependency injection scope and an IMediator resolved
 * from it, so mediator handlers get scoped services that live until the caller disposes the
 * MediatorScope.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class ScopedMediatorProvider(IServiceProvider serviceProvider) : IScopedMediatorProvider
{
    private readonly IServiceProvider _serviceProvider = serviceProvider;

	public MediatorScope GetMediatorScope()
	{
		IServiceScope serviceScope = _serviceProvider.CreateScope();

        return new MediatorScope(serviceScope);
	}
}

internal class MediatorScope : IDisposable
{
	private readonly IServiceScope _serviceScope;

	public IMediator Mediator { get; private set; }

	public MediatorScope(IServiceScope serviceScope)
	{
		_serviceScope = serviceScope ?? throw new ArgumentNullException(nameof(serviceScope));
		// Resolving from the scope's provider rather than the root one ties the mediator and its
		// handlers to this scope.
		Mediator = serviceScope.ServiceProvider.GetRequiredService<IMediator>();
	}

	public void Dispose()
	{
		_serviceScope.Dispose();
	}
}
