using MediatR;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Messaging.GenericHandlers;

/// <summary>
/// Handles a domain event later, as an async command that carries it.
/// </summary>
public interface IDomainEventAsyncCommandHandler<TDomainEvent, in TCommand> : ICommandHandler<TCommand>
    where TDomainEvent : IDomainEvent
    where TCommand : IDomainEventAsyncCommand<TDomainEvent>
{
}

/// <summary>
/// Turns the published domain event into its async command and schedules it with the unit of work.
/// </summary>
public sealed class MakeAsyncDomainEventHandler<TDomainEvent, TCommand>(ICommandScheduler commandScheduler)
    : INotificationHandler<TDomainEvent>
    where TDomainEvent : IDomainEvent
    where TCommand : IDomainEventAsyncCommand<TDomainEvent>, new()
{
    public Task Handle(TDomainEvent notification, CancellationToken cancellationToken) =>
        commandScheduler.ScheduleAsync(new TCommand { DomainEvent = notification });
}
