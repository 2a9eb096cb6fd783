/*
 * Translates a user-updated domain event, whose properties are optional old/new value pairs, into
 * a series of nVisionWeb bus events. Role change, enable change and activation notice each fire
 * only when their pair is present. A generic UserUpdated always fires last. No repository is read;
 * every value comes from the notification.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserUpdatedEventHandler : IDomainEventHandler<UserUpdatedEvent>
{
    private readonly INVisionWebDomainEventBus _nVisionWebDomainEventBus;

    public UserUpdatedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus)
    {
        _nVisionWebDomainEventBus = nVisionWebDomainEventBus;
    }

    public Task Handle(UserUpdatedEvent notification, CancellationToken cancellationToken)
    {
        if (notification.UserRoleHd is not null)
        {
            // Both old and new role values are cast to the UserRoleHd enum, so the raised event
            // carries the whole transition.
            _nVisionWebDomainEventBus.Trigger(new UserRoleChanged(
                notification.EntityId,
                (UserRoleHd)notification.UserRoleHd.Value.OldValue,
                (UserRoleHd)notification.UserRoleHd.Value.NewValue));
        }
        if (notification.Enabled is not null)
        {
            // Only the new value is sent, and the event fires whenever the pair is present, even
            // if old and new are equal.
            _nVisionWebDomainEventBus.Trigger(new UserEnableChanged(
                notification.EntityId,
                notification.Enabled.Value.NewValue));
        }
        // Fires only on a false-to-true transition: the pair (false, true) raises the notice,
        // while (true, true) or (true, false) does not.
        if (notification.Activated is not null
            && notification.Activated.Value.NewValue
            && !notification.Activated.Value.OldValue)
        {
            _nVisionWebDomainEventBus.Trigger(new UserActivatedNotificationRequired(
                notification.EntityId));
        }
        // Raised for every update, after any of the specific events above, and tagged with the
        // Interoperability origin.
        _nVisionWebDomainEventBus.Trigger(new UserUpdated(
                notification.EntityId,
                new(OriginType.Interoperability)));
        // All triggers run synchronously, so an already completed task is returned.
        return Task.CompletedTask;
    }
}
