/*
 * Broadcasts every settings change to clients through the SignalR context. The key is sent as its
 * integer enum value and the new value as its string form.
 */
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.SignalR.SignalREvents.Settings;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Settings
{
    public class NotifyViaSignalROnSettingsChanged : IHandle<SettingsValueChanged>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnSettingsChanged(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            // ToString throws a NullReferenceException if NewValue is null.
            _signalRContext.TrigerEvent(new OnSettingsChangedEvent((int)domainEvent.SettingsKey, domainEvent.NewValue.ToString() ));
        }
    }
}
